// Stand-in for the EasyTween plug-in's UITween.AnimationParts: the open/close state and the end-of-animation events.
using System;
using UnityEngine.Events;

namespace UITween
{
	[Serializable]
	public class AnimationParts
	{
		public enum State
		{
			OPEN,
			CLOSE
		}

		public enum CallbackCall
		{
			NOTHING,
			END_OF_INTRO_AND_END_OF_EXIT_ANIM
		}

		public State ObjectState = State.CLOSE;
		public CallbackCall CallCallback = CallbackCall.NOTHING;
		public UnityEvent IntroEvents = new UnityEvent ();
		public UnityEvent ExitEvents = new UnityEvent ();
	}
}
