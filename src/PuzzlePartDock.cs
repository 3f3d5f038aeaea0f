using UnityEngine;

/// <summary>
/// One place in a dock column, holding one puzzle part. PuzzlePartDockControl creates it in code
/// and sets its size and position; the docked part is its child.
/// </summary>
public class PuzzlePartDock : MonoBehaviour
{
    public JigsawPuzzlePart puzzlePart;

    public PuzzlePartDockControl dockControl;

    public RectTransform rt
    {
        get
        {
            return transform as RectTransform;
        }
    }

    /// <summary>
    /// The scale of the part while it waits in this dock.
    /// </summary>
    public float DockScale
    {
        get
        {
            return dockControl.dockScale;
        }
    }

    /// <summary>
    /// The dock's centre in the puzzle canvas's space, the space the parts fly in.
    /// </summary>
    public Vector2 GetCanvasPos()
    {
        return puzzlePart.puzzleControl.canvas.transform.InverseTransformPoint(rt.TransformPoint(Vector3.zero));
    }
}
