// Stand-in for the EasyTween plug-in's EasyTween component: scales rectTransform between its closed and open scale in game time.
using UnityEngine;
using UITween;

public class EasyTween : MonoBehaviour
{
	public RectTransform rectTransform;
	public AnimationParts animationParts = new AnimationParts ();

	/// <summary>
	/// The intro ends at openScale, the exit at closeScale, each after duration seconds. Both are full size
	/// unless set: a popup shrinks away with closeScale zero, a pressed button with openScale below one.
	/// </summary>
	public Vector3 openScale = Vector3.one;
	public Vector3 closeScale = Vector3.one;
	public float duration = 0.25f;

	bool playing;
	float time;
	Vector3 fromScale;
	Vector3 toScale;

	/// <summary>
	/// From CLOSE plays the intro and the state becomes OPEN; from OPEN plays the exit and it becomes CLOSE.
	/// </summary>
	public void OpenCloseObjectAnimation ()
	{
		bool intro = animationParts.ObjectState == AnimationParts.State.CLOSE;
		animationParts.ObjectState = intro ? AnimationParts.State.OPEN : AnimationParts.State.CLOSE;
		fromScale = rectTransform.localScale;
		toScale = intro ? openScale : closeScale;
		time = 0;
		playing = true;
	}

	public void ChangeSetState (bool opened)
	{
		animationParts.ObjectState = opened ? AnimationParts.State.OPEN : AnimationParts.State.CLOSE;
	}

	public bool IsObjectOpened ()
	{
		return animationParts.ObjectState == AnimationParts.State.OPEN;
	}

	void Update ()
	{
		if (!playing)
		{
			return;
		}
		time += Time.deltaTime;
		rectTransform.localScale = Vector3.Lerp (fromScale, toScale, time / duration);
		if (time >= duration)
		{
			playing = false;
			if (animationParts.CallCallback == AnimationParts.CallbackCall.END_OF_INTRO_AND_END_OF_EXIT_ANIM)
			{
				if (IsObjectOpened ())
				{
					animationParts.IntroEvents.Invoke ();
				}
				else
				{
					animationParts.ExitEvents.Invoke ();
				}
			}
		}
	}
}
