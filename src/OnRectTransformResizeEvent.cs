/*
 * Re-broadcasts this RectTransform's size changes as a UnityEvent, which AspectScaler and
 * AspectScaleMove subscribe to.
 */
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]
public class OnRectTransformResizeEvent : MonoBehaviour {
	public UnityEvent onRectTransformResize;

	// Use this for initialization
	void Start () {
	}

	void OnRectTransformDimensionsChange() {
		this.onRectTransformResize.Invoke();
	}
}
