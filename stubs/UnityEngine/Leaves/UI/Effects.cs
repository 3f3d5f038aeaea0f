// Stand-in for Unity's UI Shadow and GridLayoutGroup: their settings are kept; no mesh, no layout.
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
	}
}
