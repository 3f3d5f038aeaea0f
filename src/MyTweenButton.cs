/*
 * Turns a pointer press into a click event timed against an EasyTween press animation, and fades
 * the button in or out through its CanvasGroup. Pointer down, up and exit set IsPointerDown, which
 * opens or closes the press tween. The tween's end callbacks record which phase finished and call
 * TweenNowIfNeeded again, so a release during the intro still plays the exit. Press invokes
 * m_OnClick at once or defers it until the chosen phase ends. The pressed flag blocks repeat
 * clicks until nextPressDelay after the exit tween.
 */
using System;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;

// Кнопка с анимацией нажатия. Состоит из двух компонет - одна отвечает за анимцию движения UITween, а вторая (этот скрипт)
// за отработку событий нажатия и вызовов функций.
[RequireComponent (typeof(EasyTween))]
[RequireComponent (typeof(CanvasGroup))]
public class MyTweenButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler {

	public PressEventKind pressEventKind;
    public PressEventDelay pressEventDelay = PressEventDelay.invokeOnIntroTween;
    public float showHideTime = 0.2f;
    [Tooltip("Следующее нажатие возможно только после этого таймаута")]
    public float nextPressDelay = 0.5f;

	[SerializeField]
	public ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
	
	private bool _visible = true;
	public bool Visible {
		get {
			return _visible;
		}
		set {
			SetVisible(value);
		}
	}

	public AudioClip clickSound;

	public bool startVisible = true;

	bool isTweeningNow;
	bool pressDelayed;

	private bool pressed;
	private EasyTween pressTween;
    private CanvasGroup canvasGroup;

	public enum PressEventKind {
		eventOnPointerClick,
		eventOnPointerDown
	}

	public enum PressEventDelay {
		invokeImmediately,
		invokeOnIntroTween,
		invokeOnExitTween
	}

	enum AnimationState {
		none,
		introPlayed,
		exitPlayed
	}

	AnimationState animationState;

	public void SetVisible(bool visible, bool immidiately = false) {
		// Returns early when already in the requested state, so a repeated call doesn't restart a
		// fade.
		if (Visible == visible)	return;
		StopAllCoroutines();
		// Near-zero durations are applied instantly instead of fading over showHideTime.
		if (immidiately || showHideTime < 0.01f) {
			canvasGroup.alpha = visible ? 1 : 0;
			gameObject.SetActive(visible);
			_visible = visible;
			return;
		}

		// _visible changes at the start of a fade, so Visible reports the target state while the
		// fade runs.
		_visible = visible;

		if (visible) {
			// Showing activates the object at alpha 0 first, because a coroutine can't start on an
			// inactive object. Hiding deactivates the object only after the fade ends.
			canvasGroup.alpha = 0;
			gameObject.SetActive(visible);
		}

		StartCoroutine(doSetVisible(visible));
	}

	IEnumerator doSetVisible(bool visible) {
		float time = 0;
		float startAlfa = visible ? 0 : 1;
		float stopAlfa = visible ? 1 : 0;
		do {
			time += Time.deltaTime;
			// Example: showHideTime 0.2 and a 0.05 s frame give alpha 0.25 on the first fade-in
			// frame. Lerp clamps the value once time passes the duration.
			canvasGroup.alpha = Mathf.Lerp(startAlfa, stopAlfa, time/showHideTime);
			yield return 0;
		} while (time < showHideTime);

		if (!visible) {
			gameObject.SetActive(visible);
		}
	}

	bool _isPointerDown;
    bool IsPointerDown
    {
        get
        {
            return _isPointerDown;
        }
        set
        {
            if (_isPointerDown == value)
                return;
            _isPointerDown = value;

            // While a tween runs, only the new state is stored; the end-of-tween callbacks read it
            // and tween again if needed.
            if (isTweeningNow)
                return;

            TweenNowIfNeeded();
        }
    }
	
	void Awake() {
		pressTween = GetComponent<EasyTween>();
        canvasGroup = GetComponent<CanvasGroup>();
	}

	void Start() {
		// Callbacks fire at the end of both intro and exit, so the button knows when each half of
		// the press animation is done.
		pressTween.animationParts.CallCallback = UITween.AnimationParts.CallbackCall.END_OF_INTRO_AND_END_OF_EXIT_ANIM;
		pressTween.animationParts.IntroEvents.AddListener(EndOfIntroTween);
		pressTween.animationParts.ExitEvents.AddListener(EndOfExitTween);

		// With startVisible true this call returns early, because _visible already starts as true.
		SetVisible(startVisible, true); 
	}

	public ButtonClickedEvent onClick
	{
		get { return m_OnClick; }
		set { m_OnClick = value; }
	}

	void Press()
	{
		// Further presses are ignored until ClearPressed runs after the exit tween.
		if (pressed) 
			return;
		pressed = true;

        MyUtils.PlayClip(clickSound);

		// Example: with invokeOnIntroTween, a press during the intro sets pressDelayed and
		// EndOfIntroTween fires the click. If the intro has already finished, the click fires now.
		if (pressEventDelay == PressEventDelay.invokeImmediately
		   || (pressEventDelay == PressEventDelay.invokeOnIntroTween && animationState == AnimationState.introPlayed)
		   || (pressEventDelay == PressEventDelay.invokeOnExitTween && animationState == AnimationState.exitPlayed)) {
			DoPressNow();
		} else {
			pressDelayed = true;
		}
	}

	void DoPressNow() {
        pressed = true;
		m_OnClick.Invoke ();
		pressDelayed = false;
	}

	[Serializable]
	public class ButtonClickedEvent : UnityEvent {}

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
		IsPointerDown = true;

		if (pressEventKind != PressEventKind.eventOnPointerDown) return;
		
		if (eventData.button != PointerEventData.InputButton.Left)
			return;
		
		Press ();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		IsPointerDown = false;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		IsPointerDown = false;
	}

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		if (pressEventKind != PressEventKind.eventOnPointerClick) return;
		
		if (eventData.button != PointerEventData.InputButton.Left)
			return;

		Press ();
	}

	void TweenNowIfNeeded()
	{
		// A tween starts only when the opened state of the tween differs from the pointer state. A
		// new press resets animationState, so Press doesn't act on a phase left over from the
		// previous press.
		if (pressTween.IsObjectOpened() != IsPointerDown) {
			isTweeningNow = true;
			if (IsPointerDown) {
				animationState = AnimationState.none;
			}
			pressTween.OpenCloseObjectAnimation ();
		} else {
			isTweeningNow = false;
		}
	}

	public void EndOfIntroTween() {
		animationState = AnimationState.introPlayed;
		TweenNowIfNeeded ();

		if (pressDelayed && pressEventDelay == PressEventDelay.invokeOnIntroTween) {
			pressDelayed = false;
			DoPressNow();
		}
	}
	
	public void EndOfExitTween() {
		animationState = AnimationState.exitPlayed;
		TweenNowIfNeeded ();

		// Any click still pending fires here, whichever phase was chosen.
		if (pressDelayed) {
			DoPressNow();
		}
        // pressed clears only after nextPressDelay, so the next click is accepted from then on.
        if (nextPressDelay > 0.01f)
            Invoke("ClearPressed", nextPressDelay);
        else
            ClearPressed();

	}

    void ClearPressed() {
        pressed = false;
    }

    public void PressTest()
    {
        Debug.Log("PressTest()".Colored(Colors.red));
    }

}
