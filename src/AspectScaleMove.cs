/*
 * Places and scales a UI element according to where the parent canvas's width-to-height ratio
 * falls between AspectScaler's two aspect constants. Each canvas resize re-runs ApplyScalePos
 * through the OnRectTransformResizeEvent listener added in Start. Update re-runs it when scaleK
 * differs from the last applied value. scaleK multiplies the interpolated scale and is what
 * TweenScaleK animates.
 */
using UnityEngine;
using System.Collections;

// Масштабнование и перемещение элемента при изменении соотношения сторон устройства в релизе
[ExecuteInEditMode]
public class AspectScaleMove : MonoBehaviour {
	[Tooltip("Масштаб для iPad, аспект 4/3")]
	public float scale_iPad = 1.0f;
	[Tooltip("Масштаб для Galaxy S8, аспект 2.1")]
	public float scale_S8 = 1.0f;
	[Tooltip("Общее масштабирование, умножаем на результат Lerp, при старте всегда == 1!")]
	public float scaleK = 1.0f;
	[Tooltip("Позиция для iPad, аспект 4/3")]
	public Vector2 pos_iPad;
	[Tooltip("Позиция для Galaxy S8, аспект 2.1")]
	public Vector2 pos_S8;

	public bool updateNow = false;

	private Canvas canvas;
	private RectTransform rt;
	private Vector3 savedScale;

	public float CurrentScale {
		get {
			return this.rt.localScale.x;
		}
		set {
			this.rt.localScale = new Vector3 (value, value, 1);
		}
	}

	void Start() {
		this.rt = this.GetComponent<RectTransform> ();
		this.canvas = this.GetComponentInParent<Canvas>();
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
	public void SetScale(float scale_iPad, float scale_S8, float scaleK = 1f) {
		this.scale_iPad = scale_iPad;
		this.scale_S8 = scale_S8;
		this.scaleK = scaleK;
	}

	void Update() {
		// Only the z slot, the stored scaleK, is compared, so edits to the per-aspect scales or
		// positions alone wait for the next resize or scaleK change.
		if (this.scaleK != this.savedScale.z) {
			this.ApplyScalePos ();
		}
	}
	
	private void OnScreenAspectChanged() {
		this.ApplyScalePos ();
	}

	private void ApplyScalePos() {
		var screenSize = (this.canvas.transform as RectTransform).sizeDelta;
		var aspectFactor = (screenSize.x / screenSize.y);
		// Maps the aspect onto 0..1 between the two constants: a 16:9 canvas gives (1.778 - 1.333)
		// / 0.767 ≈ 0.58, and Lerp clamps wider or narrower aspects to the end states.
		float alerpFactor = (aspectFactor - AspectScaler.AspectFactor_iPad) / (AspectScaler.AspectFactor_GS8 - AspectScaler.AspectFactor_iPad);
		this.rt.localScale = Vector3.Lerp (new Vector3(this.scale_iPad, this.scale_iPad, 1), new Vector3(this.scale_S8, this.scale_S8, 1), alerpFactor) * this.scaleK;
		this.rt.anchoredPosition = Vector2.Lerp (this.pos_iPad, this.pos_S8, alerpFactor);
		this.savedScale = new Vector3 (this.scale_iPad, this.scale_S8, this.scaleK);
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
		// Runs at least one step; Mathf.Lerp clamps t / time, so with time 0.5 and 0.2 s frames
		// scaleK reaches 40%, then 80%, then exactly the target.
		do {
			t += Time.deltaTime;
			this.scaleK = Mathf.Lerp (startScale, newScaleK, t / time);
			this.ApplyScalePos ();
			yield return 0;
		} while (t < time);
	}
}
