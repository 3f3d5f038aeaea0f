// Stand-in for Unity's Animation, Animator and ParticleSystem: plain, nothing animates.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play() { return true; }
	}

	public class Animator : Behaviour
	{
		string state = "";

		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// layerIndex is ignored here, whereas Unity keeps a state per layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) { return state == name; }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}
}
