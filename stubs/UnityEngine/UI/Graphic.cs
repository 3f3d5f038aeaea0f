// Stand-in for Unity's Graphic, MaskableGraphic and CanvasRenderer: colour, raycast target, material and the
// renderer's alpha are kept; nothing is drawn.
using System.Collections;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class CanvasRenderer : Component
	{
		float alpha = 1;

		public float GetAlpha() { return alpha; }
		public void SetAlpha(float alpha) { this.alpha = alpha; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;
		[SerializeField] Material m_Material;
		int fadeCount;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }

		// Without a material of its own a graphic uses the shared default one, as in Unity.
		public Material material
		{
			get {
				if (m_Material)
					return m_Material;
				if (!s_DefaultMaterial)
					s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
				return s_DefaultMaterial;
			}
			set { m_Material = value; }
		}

		// Fades the renderer's alpha over duration seconds of game time; at once when the duration is 0
		// or the object is inactive. A new fade replaces a running one.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			fadeCount++;
			if (duration <= 0 || !gameObject.activeInHierarchy)
				canvasRenderer.SetAlpha(alpha);
			else
				StartCoroutine(Fade(fadeCount, canvasRenderer.GetAlpha(), alpha, duration));
		}

		IEnumerator Fade(int fade, float from, float to, float duration)
		{
			float t = 0;
			while (fade == fadeCount) {
				t += Time.deltaTime;
				canvasRenderer.SetAlpha(Mathf.Lerp(from, to, t / duration));
				if (t >= duration)
					yield break;
				yield return null;
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
