/*
 * Clicking the object sends RewardedVideoLoaded, which makes rewarded-video buttons recheck
 * availability without a real ad load.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DebugTestEvent : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData)
    {
        AdMan.Notify(AdMan.AdNotification.RewardedVideoLoaded);
    }
}
