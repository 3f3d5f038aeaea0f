/*
 * Draws one jigsaw piece as a UI element. Its state decides whether the piece receives raycasts,
 * which only happens while Docked or Dragging, and animates its scale and drop shadow toward the
 * values for that state. ApplyPuzzleInfo hands the grid size, the piece's column and row and its
 * edge shape to a material, then either bakes the piece into a RenderTexture or gives the RawImage
 * its own copy of the material; OnDestroy frees both. Home positions come from
 * JigsawPuzzleControl. Because of ExecuteInEditMode, Start and Update also run in the editor,
 * where ticking updateNow applies the settings again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[ExecuteInEditMode]
public class JigsawPuzzlePart : MonoBehaviour {

	public enum State { Home, Docked, Moving, Dragging, AtTargetPoint, none };

	[Tooltip ("количество столбцов пазла")]
	public int ColumnCount = 1;
	[Tooltip ("количество строк пазла")]
	public int RowCount = 1;

	[Tooltip ("Left, Top, Right, Bottom), 0 = пусто, 1 = выступ, -1 = ямка")]
	public Vector4 puzzlePartLocks = Vector4.zero;

	public float dragScale = 1.05f;
	public Vector2 dragShadow = new Vector2 (10, -10);
	public float rescaleTime = 0.1f;

	public Material puzzlePartMaterial;
	public Texture puzzleTexture;
	public RawImage puzzlePartImage;
	public Image raycastImage;
	public bool useRenderTexture;
	public float ImageAspectRatio = 1;

	public int posX;
	public int posY;

	public JigsawPuzzleControl puzzleControl;
	public PuzzlePartDock dock;

	/// <summary>
	/// Used as the name of the per-part material copy.
	/// </summary>
	public string PuzzlePartName { get { return posX + ":" + posY + " (" + puzzlePartLocks.x + "," + puzzlePartLocks.y + "," + puzzlePartLocks.z + "," + puzzlePartLocks.w + ")"; } }

	/// <summary>
	/// One 1x1 clear texture that all parts share, created the first time it is needed.
	/// </summary>
	static Texture2D _transparentTexture = null;
	RenderTexture rTex;
	Material materialCopy;

	public bool updateNow;

	[SerializeField]
	State _state = State.none;

	public State state 
	{ 
		get { return _state; } 
		set
		{
			// Setting the current state again does nothing, so no animation restarts.
			if (_state != value)
			{
				_state = value;
				Debug.Log ("State: " + value + " " + name);

				raycastImage.raycastTarget = (_state == State.Docked || _state == State.Dragging);
				Debug.Log ("  raycastImage.raycastTarget = " + raycastImage.raycastTarget);
				UpdateShadowScale ();
			}
		}
	}

	public void UpdateScale ()
	{
		rt.localScale = new Vector3 (GetDockScale (dock), GetDockScale (dock), 1);
	}

	public void ClearShadow ()
	{
		shadow.effectDistance = Vector2.zero;
	}

	Shadow shadow;

	void UpdateShadowScale ()
	{
		// shadow is assigned in Start, so a state change before then only updates raycastTarget.
		if (shadow)
		{
			Debug.Log ("UpdateShadowScale(), state == " + state);

			// Home jumps to scale 1 with no shadow, while AtTargetPoint and none animate to scale
			// 1 with a (7, -8) shadow.
			if (_state == State.Home)
			{
				rt.localScale = new Vector3 (1, 1, 1);
				shadow.effectDistance = Vector2.zero;
			}
			else
			if (_state == State.Moving || _state == State.Dragging)
			{
				DoUpdateShadowScale (new Vector3 (dragScale, dragScale, 1), dragShadow, rescaleTime);
			}
			else
			if (_state == State.Docked)
			{
				DoUpdateShadowScale (new Vector3 (GetDockScale (dock), GetDockScale (dock), 1), Vector2.zero, rescaleTime);
			}
			else
			{
				DoUpdateShadowScale (new Vector3 (1, 1, 1), new Vector2 (7, -8), rescaleTime);
			}
				
		}
	}

	float GetDockScale (PuzzlePartDock dock)
	{
		// A part without a dock uses scale 1.
		return dock == null ? 1 : dock.DockScale;
	}

	void DoUpdateShadowScale (Vector3 targetScale, Vector2 targetShadow, float time)
	{
		Debug.Log ("DoUpdateShadowScale: " + targetScale);

		// An inactive object cannot run a coroutine, and very short times jump straight to the
		// target.
		if (gameObject.activeInHierarchy && time > 0.01)
		{
			StartCoroutine (doUpdateShadowScale (targetScale, targetShadow, time));
		}
		else
		{
			rt.localScale = targetScale;
			shadow.effectDistance = targetShadow;
		}
	}

	IEnumerator doUpdateShadowScale (Vector3 targetScale, Vector2 targetShadow, float time)
	{
		var startScale = rt.localScale;
		var startShadow = shadow.effectDistance;

		float t = 0;
		// t counts up and Lerp clamps past 1: with time 0.1 and frames of 0.03 s, the fractions
		// are 0.3, 0.6, 0.9 and then 1.2, which lands exactly on the target.
		do
		{
			// Switching to Home ends the animation, since UpdateShadowScale has already snapped
			// the values for Home.
			if (state == State.Home)
				yield break;

			t += Time.deltaTime;

			shadow.effectDistance = Vector2.Lerp (startShadow, targetShadow, t / time);
			rt.localScale = Vector3.Lerp (startScale, targetScale, t / time);

			yield return 0;

		} while (t < time);
	}
	 
	PuzzlePartDragHandler _ppDragHandler;

	public PuzzlePartDragHandler ppDragHandler
	{
		get 
		{ 
			if (_ppDragHandler == null)
			{
				_ppDragHandler = GetComponent <PuzzlePartDragHandler> ();
			}

			return _ppDragHandler; 
		}
	}

	public RectTransform rt { get { return transform as RectTransform; } }

	void Start () 
	{
		// Replaces any Inspector value with this object's own Image.
		raycastImage = GetComponent <Image> ();
		raycastImage.raycastTarget = (_state == State.Docked || _state == State.Dragging);

		shadow = puzzlePartImage.GetComponent <Shadow>();

		canvas = GetComponentInParent <Canvas> ();

		ApplyPuzzleInfo ();
		UpdateShadowScale ();
	}

	void Update () 
	{
		if (updateNow)
		{	
			updateNow = false;
			ApplyPuzzleInfo ();
		}
	}

	Canvas canvas;

	public Vector2 GetCanvasPos ()
	{
		// Converts the part's pivot into the canvas's local space; canvas is set in Start.
		return canvas.transform.InverseTransformPoint ( rt.TransformPoint (Vector3.zero));
	}

	/// <summary>
	/// ApplyPuzzleInfo multiplies the part's size by this factor to size its image.
	/// </summary>
	public static float PuzzleScaleK 
	{
		get { return 1.6410257f; }
	}

	static private Texture GetTransparentTexture ()
	{
		if (!_transparentTexture)
		{
			_transparentTexture = new Texture2D (1, 1, TextureFormat.ARGB32, false);
			_transparentTexture.SetPixel (0, 0, Color.clear);
			_transparentTexture.Apply ();
		}

		return _transparentTexture;
	}
		
	public void ApplyPuzzleInfo ()
	{
		if (useRenderTexture)
		{
			// width / ColumnCount is integer division, so a width of 1000 over 3 columns gives 333
			// before rounding.
			int renderTextureWidth = Mathf.RoundToInt (puzzleTexture.width / ColumnCount);
			int renderTextureHeight = Mathf.RoundToInt (puzzleTexture.height / RowCount);

			// Created only on the first call, and later calls reuse it at that first size.
			if (rTex == null)
			{
				rTex = new RenderTexture (renderTextureWidth, renderTextureHeight, 0, RenderTextureFormat.ARGB32);
			}

			rTex.DiscardContents ();

			// These values go on the shared material just before the Blit that reads them.
			puzzlePartMaterial.SetVector ("Locks", puzzlePartLocks);
			puzzlePartMaterial.SetFloat ("AspectRatio", ImageAspectRatio);
			puzzlePartMaterial.SetInt ("PosX", posX);
			puzzlePartMaterial.SetInt ("PosY", posY);
			puzzlePartMaterial.SetInt ("ColumnCount", ColumnCount);
			puzzlePartMaterial.SetInt ("RowCount", RowCount);

			// Clears the target to transparent, then draws the piece through the material.
			Graphics.Blit (GetTransparentTexture (), rTex); 
			Graphics.Blit (puzzleTexture, rTex, puzzlePartMaterial);

			puzzlePartImage.texture = rTex;
		}
		else
		{
			// Each part gets its own material copy so that its values do not change the other
			// parts. The copy an earlier call made is destroyed first.
			if (materialCopy)
				DestroyImmediate (materialCopy);
			// Each part gets its own material copy so that its values do not change the other
			// parts, and the copy from an earlier call is destroyed first.
			puzzlePartImage.material = materialCopy = Instantiate (puzzlePartMaterial);
			puzzlePartImage.material.name = PuzzlePartName;
			puzzlePartImage.material.SetVector ("Locks", puzzlePartLocks);
			puzzlePartImage.material.SetInt ("PosX", posX);
			puzzlePartImage.material.SetInt ("PosY", posY);
			puzzlePartImage.material.SetInt ("ColumnCount", ColumnCount);
			puzzlePartImage.material.SetInt ("RowCount", RowCount);

			puzzlePartImage.material.SetFloat ("AspectRatio", ImageAspectRatio);
			// Centres the image on the part.
			puzzlePartImage.rectTransform.anchoredPosition = Vector2.zero;
		}

		puzzlePartImage.rectTransform.sizeDelta = rt.sizeDelta * PuzzleScaleK; 
	}

	void OnDestroy()
	{
		if (rTex)
		{
			// Releases the GPU memory before the object is destroyed.
			rTex.Release ();
			DestroyImmediate (rTex);
			rTex = null;
		}
		if (materialCopy)
			DestroyImmediate (materialCopy);
	}

	public Vector2 GetAnchoredHomePos ()
	{
		return puzzleControl == null ? Vector2.zero : puzzleControl.GetPuzzlePartAnchoredHomePos (posX, posY);
	}

	public Vector2 GetPuzzlePartHomePos ()
	{
		return puzzleControl == null ? Vector2.zero : puzzleControl.GetPuzzlePartHomePos (this);
	}

	public void _SetHomePos ()
	{
		rt.anchoredPosition = GetAnchoredHomePos ();
	}

	public bool CanDragMe (Vector3 uv)
	{
		Debug.Log ("CanDragMe: " + uv);
		return true;
	}

	public void OnBeginDrag ()
	{
	}

	public void OnDrag ()
	{

	}

	public void OnEndDrag ()
	{
		// The distance from the home position is only logged.
		float dist = ((Vector2)rt.localPosition - GetAnchoredHomePos ()).magnitude;
		Debug.Log ("* OnEndDrag, distance:" + dist);
	}
}
