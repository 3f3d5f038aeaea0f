using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dock column: JigsawDockManager instantiates it from a prefab under its dock root. The column
/// takes its share of the root's width, side by side with the others, and stacks its docks one
/// under another from the top.
/// </summary>
public class PuzzlePartDockControl : MonoBehaviour
{
    public enum Orientation { Horizontal, Vertical };

    [Tooltip("Масштаб частей пазла в доке (задает JigsawDockManager)")]
    public float dockScale = 1;

    List<PuzzlePartDock> docks = new List<PuzzlePartDock>();

    public RectTransform rt
    {
        get
        {
            return transform as RectTransform;
        }
    }

    public void ClearDocks()
    {
        foreach (PuzzlePartDock d in GetComponentsInChildren<PuzzlePartDock>())
        {
            Destroy(d.gameObject);
        }
        // A new list, so a copy made by Instantiate never shares the list of its prefab.
        docks = new List<PuzzlePartDock>();
    }

    public PuzzlePartDock CreateDock(JigsawPuzzlePart puzzlePart)
    {
        GameObject go = new GameObject("Dock " + puzzlePart.name, typeof(RectTransform));
        PuzzlePartDock dock = go.AddComponent<PuzzlePartDock>();
        dock.puzzlePart = puzzlePart;
        puzzlePart.dock = dock;
        AddDock(dock);
        return dock;
    }

    /// <summary>
    /// Puts the dock, with its part if docked, after the last dock of this column.
    /// </summary>
    public void AddDock(PuzzlePartDock dock)
    {
        dock.rt.SetParent(rt, false);
        dock.rt.localScale = new Vector3(1, 1, 1);
        dock.dockControl = this;
        docks.Add(dock);
        LayoutDocks();
    }

    /// <summary>
    /// Takes the dock out of the column; the docks after it close up.
    /// </summary>
    public void RemoveDock(PuzzlePartDock dock)
    {
        docks.Remove(dock);
        LayoutDocks();
    }

    public void AddDocksToList(List<PuzzlePartDock> list)
    {
        list.AddRange(docks);
    }

    /// <summary>
    /// Resizes the docks for the current dockScale; the parts waiting in them rescale with them.
    /// </summary>
    public void UpdateDockScaleSizes()
    {
        LayoutDocks();
        foreach (PuzzlePartDock dock in docks)
        {
            if (dock.puzzlePart.state == JigsawPuzzlePart.State.Docked)
            {
                dock.puzzlePart.UpdateScale();
            }
        }
    }

    /// <summary>
    /// Example: the second of three columns under a root 900 wide, spans x 300 to 600; with
    /// dockScale 0.5 and parts 200 high its docks are 100 high, centred at y -50, -150, ... from its
    /// top.
    /// </summary>
    void LayoutDocks()
    {
        int count = rt.parent.childCount;
        int index = rt.GetSiblingIndex();
        rt.anchorMin = new Vector2((float)index / count, 0);
        rt.anchorMax = new Vector2((float)(index + 1) / count, 1);
        rt.sizeDelta = Vector2.zero;
        rt.anchoredPosition = Vector2.zero;

        // Docks that don't fit the column's height are drawn closer together, overlapping.
        float total = 0;
        foreach (PuzzlePartDock dock in docks)
        {
            total += dock.puzzlePart.rt.sizeDelta.y * dockScale;
        }
        float squeeze = total > 0 ? Mathf.Min(1, rt.rect.height / total) : 1;

        float offset = 0;
        foreach (PuzzlePartDock dock in docks)
        {
            Vector2 size = dock.puzzlePart.rt.sizeDelta * dockScale;
            dock.rt.sizeDelta = size;
            dock.rt.anchorMin = dock.rt.anchorMax = new Vector2(0.5f, 1);
            dock.rt.anchoredPosition = new Vector2(0, -(offset + size.y / 2) * squeeze);
            offset += size.y;
        }
    }
}
