// Stand-in for Unity's UI Shadow and GridLayoutGroup: their settings are kept; no mesh; the grid places its
// active children in cells, row by row from the top left.
namespace UnityEngine.UI
{
	public class Shadow : EventSystems.UIBehaviour
	{
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1, -1);

		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
	}

	public class GridLayoutGroup : EventSystems.UIBehaviour
	{
		[SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
		[SerializeField] Vector2 m_Spacing = Vector2.zero;

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }

		void LateUpdate()
		{
			RectTransform rt = (RectTransform)transform;
			int columns = Mathf.Max(1, Mathf.FloorToInt((rt.rect.width + m_Spacing.x) / (m_CellSize.x + m_Spacing.x)));
			int i = 0;
			foreach (Transform child in transform)
			{
				if (!child.gameObject.activeSelf) continue;
				RectTransform c = (RectTransform)child;
				c.anchorMin = c.anchorMax = new Vector2(0, 1);
				c.sizeDelta = m_CellSize;
				c.anchoredPosition = new Vector2((i % columns) * (m_CellSize.x + m_Spacing.x) + m_CellSize.x / 2,
					-(i / columns) * (m_CellSize.y + m_Spacing.y) - m_CellSize.y / 2);
				i++;
			}
		}
	}
}
