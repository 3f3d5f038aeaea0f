/*
 * Invokes m_OnClick for left-button input, either on release or on press depending on
 * pressEventKind, and the other handler returns early. Press plays clickSound and fires the event
 * only when MyUtils.IsTimeoutReached passes for the stored startTime and eventTimeout.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MyClickEventHandler : MonoBehaviour, IPointerClickHandler, IPointerDownHandler {

	public enum PressEventKind {		// Вызов этого события..
		eventOnPointerClick,			// ..при отпускании
		eventOnPointerDown				// ..при нажатии
	}
	public AudioClip clickSound;
	public PressEventKind pressEventKind;		// При каком действии пользователя запускать событие

	[SerializeField] public ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

	[System.Serializable]
	public class ButtonClickedEvent : UnityEvent {}
	private float startTime;
	[Tooltip("Повторные события исключаются до истечения таймаута")]
	private float eventTimeout = 1f;	// Таймаут перед вызовом события

	void IPointerClickHandler.OnPointerClick (PointerEventData eventData) { 
		if (this.pressEventKind != PressEventKind.eventOnPointerClick) {
			return;
		}
		if (eventData.button != PointerEventData.InputButton.Left) {
			return;
		}
		this.Press ();
    }

	public void OnPointerDown(PointerEventData eventData) {
		if (this.pressEventKind != PressEventKind.eventOnPointerDown) {
			return;
		}
		if (eventData.button != PointerEventData.InputButton.Left) {
			return;
		}
		this.Press ();
	}

	void Press() {
		if (MyUtils.IsTimeoutReached (ref this.startTime, this.eventTimeout)) {
			MyUtils.PlayClip (clickSound);
			this.m_OnClick.Invoke ();
		}
	}
}
