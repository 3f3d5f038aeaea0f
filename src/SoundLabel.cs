/*
 * Each time it is enabled, the label pops its tween target open from zero scale and plays its clip
 * after soundDelay through the AudioSource on this object. PlaySound passes startTime and
 * soundDuration to MyUtils.IsTimeoutReached and starts playback only when that returns true.
 * SetTextSound changes the text and the clip for later plays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoundLabel : MonoBehaviour {
	public Text label;
	public AudioClip sound;
	public float soundDelay;
    public EasyTween EasyTweenStart;

	AudioSource audioSource;
	
	// гасим любой звук не чаще, чем раз в soundDuration
	private float startTime;         // для отсечки чаще, чем раз в x сек

	float soundDuration;
	public bool zeroScaleOnEnable;  // временно сжать объект в 0 перед появлением
	
	void CheckAudioSource() {
		if (audioSource == null) {
			audioSource = GetComponent<AudioSource>();
		}
	}
	
	public void SetTextSound(string text, AudioClip mSound) {
		label.text = text;
		sound = mSound;
	}
	
	public float GetAudioLength() {
		if (sound) {
			return sound.length;
		}
		return 0;
	}

    IEnumerator TweenShowAndPlaySound()
    {
        // Returns if the tween target is inactive, so no sound plays in that case either.
        if (!EasyTweenStart.rectTransform.gameObject.activeSelf)
            yield break;

        EasyTweenStart.rectTransform.localScale = Vector2.zero;
        // The state is set to CLOSE before the call, so the animation starts from the closed side
        // at zero scale.
        EasyTweenStart.animationParts.ObjectState = UITween.AnimationParts.State.CLOSE;
        EasyTweenStart.OpenCloseObjectAnimation();

        PlaySound(soundDelay);
    }

    void OnEnable() {
        StartCoroutine(TweenShowAndPlaySound());
    }
	
	public void PlaySound(float delay) {
		if (MyUtils.IsTimeoutReached(ref startTime, soundDuration))
			StartCoroutine(_PlaySound(delay));
	}
	
	IEnumerator _PlaySound(float delay) {
		yield return new WaitForSeconds (delay);
		CheckAudioSource ();
		// The clip is read after the delay, so a SetTextSound call during the wait changes what
		// plays.
		audioSource.clip = sound;
		audioSource.Play ();
	}
	
	public void StopAudioPlaying() {
		CheckAudioSource();
		audioSource.Stop();
	}
}
