using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TweenOnEnableDelay : MonoBehaviour {

    public EasyTween EasyTweenStart;
	public float delay;
	
    public bool hideObjOnEnable;		// временно скрыть объект, перед появлением
    public bool showObjOnTween;			// включить объект перед началом анимиру
    public bool zeroScaleOnEnable;		// временно сжать объект в 0 перед появлением
    public bool setStartPositionOnEnable;  // устанавливаем начальную позицию анимации
    public Vector2 startPozition = Vector2.zero;

    IEnumerator TweenShow() {
        // With the target inactive, nothing happens, including the hiding steps.
        if (!EasyTweenStart.rectTransform.gameObject.activeSelf)
            yield break;

        MaskableGraphic GraphicElement = EasyTweenStart.rectTransform.GetComponent<MaskableGraphic>();
        Color objectColor = Color.black;

		if (hideObjOnEnable && GraphicElement) {
			objectColor = GraphicElement.color;
			// Keeps RGB and sets alpha to 0.
			GraphicElement.color = objectColor * new Color(1,1,1,0);
		}
		if (zeroScaleOnEnable) {
			EasyTweenStart.rectTransform.localScale = Vector2.zero;
		}
        if (setStartPositionOnEnable) {
            EasyTweenStart.rectTransform.anchoredPosition = startPozition;
        }

		// The hiding, scaling and positioning apply at once. The animation starts only after delay
		// seconds.
		yield return new WaitForSeconds (delay);

		EasyTweenStart.OpenCloseObjectAnimation();

		if (showObjOnTween && GraphicElement) {
			// Alpha returns to 1 one frame after the animation starts, on a tweened object that has
			// a MaskableGraphic.
			yield return 0;

			objectColor = GraphicElement.color;
			objectColor.a = 1;
			GraphicElement.color = objectColor;
		}
    }

    void OnEnable()
    {
        StartCoroutine(TweenShow());
    }

}
