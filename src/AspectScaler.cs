/*
 * Does the same aspect-driven placement as AspectScaleMove, but each state packs anchored position
 * in x, y and scale in z, and the two aspect constants here are shared with that class. Start
 * subscribes ApplyScalePos to the canvas resize event. LateUpdate re-applies whenever a hash of
 * both states and scaleK differs from the one saved at the last apply. SetPosScale only changes
 * fields and relies on LateUpdate to apply them, while the tween loop applies each step itself.
 */
using UnityEngine;
using System.Collections;

// Масштабнование и перемещение элемента при изменении соотношения сторон устройства в релизе
public class AspectScaler : MonoBehaviour {
	public const float AspectFactor_iPad = 4f / 3;	// 1.333333333
	public const float AspectFactor_GS8 = 2.1f;

	[Tooltip("Общее масштабирование, умножаем на результат Lerp, при старте всегда == 1!")]
	public float scaleK = 1.0f;
	private Canvas canvas;
	private RectTransform rt;
	private int savedPosScaleHash;
	[Tooltip("Позиция и масштаб для iPad, аспект 4/3; (x, y), z = масштаб")]
	public Vector3 posScale_iPad = new Vector3(0f, 0f, 1f);
	[Tooltip("Позиция и масштаб для Galaxy S8, аспект 2.1; (x, y), z = масштаб")]
	public Vector3 posScale_S8 = new Vector3(0f, 0f, 1f);

	public float scale_iPad {
		get {
			return this.posScale_iPad.z;
		}
		set {
			this.posScale_iPad.z = value;
		}
	}

	public float scale_S8 {
		get {
			return this.posScale_S8.z;
		}
		set {
			this.posScale_S8.z = value;
		}
	}

	public Vector3 CurrentPosScale {
		get {
			return new Vector3(this.CurrentPos.x, this.CurrentPos.y, this.CurrentScale);
		}
		set {
			// The Vector3 converts implicitly to Vector2, so only x and y become the position, and
			// z goes to the scale.
			this.CurrentPos = value;
			this.CurrentScale = value.z;
		}
	}

	public float CurrentScale {
		get {
			return this.rt.localScale.x;
		}
		set {
			this.rt.localScale = new Vector3 (value, value, 1);
		}
	}

	public Vector2 CurrentPos {
		get {
			return this.rt.anchoredPosition;
		}
		set {
			this.rt.anchoredPosition = value;
		}
	}

	void Start() {
		this.rt = this.GetComponent<RectTransform> ();
		this.canvas = this.GetComponentInParent<Canvas>();
		// Throws unless the parent canvas object carries an OnRectTransformResizeEvent.
		this.canvas.GetComponent<OnRectTransformResizeEvent>().onRectTransformResize.AddListener(this.OnScreenAspectChanged);
		this.scaleK = 1.0f;
		this.ApplyScalePos ();
	}

	void OnDestroy() {
		if (this.canvas) {
			this.canvas.GetComponent<OnRectTransformResizeEvent>().onRectTransformResize.RemoveListener(this.OnScreenAspectChanged);
		}
	}

	// Задать все параметры трансформации в один прием
	public void SetPosScale(Vector3 posScale_iPad, Vector3 posScale_S8, float scaleK = 1f) {
		this.posScale_iPad = posScale_iPad;
		this.posScale_S8 = posScale_S8;
		this.scaleK = scaleK;
	}
	
	void LateUpdate() {
		if (this.savedPosScaleHash != this.GetPosScaleHash()) {
			this.ApplyScalePos ();
		}
	}
	
	private int GetPosScaleHash() {
		// Folds squared lengths and scaleK into one int: both states at (0,0,1) with scaleK 1 give
		// 100 + 100 + 1000 = 1200. Changes that keep each squared length, such as flipping the
		// sign of x, give the same hash and are not re-applied here.
		return (int)(this.posScale_iPad.sqrMagnitude * 100 + this.posScale_S8.sqrMagnitude * 100 + this.scaleK * 1000);
	}

	private void OnScreenAspectChanged() {
		this.ApplyScalePos ();
	}

	private void ApplyScalePos() {
		var screenSize = (this.canvas.transform as RectTransform).sizeDelta;
		var aspectFactor = (screenSize.x / screenSize.y);
		float alerpFactor = (aspectFactor - AspectFactor_iPad) / (AspectFactor_GS8 - AspectFactor_iPad);
		this.rt.localScale = Vector3.Lerp (new Vector3(this.scale_iPad, this.scale_iPad, 1), new Vector3(this.scale_S8, this.scale_S8, 1), alerpFactor) * this.scaleK;
		// The Vector3 states convert to Vector2 and drop z, so only positions are interpolated
		// here; the scale was handled above.
		this.rt.anchoredPosition = Vector2.Lerp (this.posScale_iPad, this.posScale_S8, alerpFactor);
		this.savedPosScaleHash = this.GetPosScaleHash();
	}

	public void TweenScaleK(float newScaleK, float time) {
		StartCoroutine (this.doTweenScaleK (newScaleK, time));
	}

	IEnumerator doTweenScaleK(float newScaleK, float time) {
		if (time < 0.01) {
			this.scaleK = newScaleK;
			this.ApplyScalePos ();
			yield break;
		}
		float startScale = this.scaleK;
		float t = 0;
		do {
			t += Time.deltaTime;
			this.scaleK = Mathf.Lerp (startScale, newScaleK, t / time);
			this.ApplyScalePos ();
			yield return 0;
		} while (t < time);
	}
}
