using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Moves a puzzle part: dragged out of its dock by the pointer with the grab point kept under it,
/// and flown over time to a point, to its dock or to its home cell. While it flies or is dragged
/// the part is a child of the puzzle control's movingRoot; in a dock it is a child of the dock, and
/// at home a child of the puzzle root.
/// </summary>
public class PuzzlePartDragHandler : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Tooltip("Время полета на место, если часть отпущена рядом с ним")]
    public float goToHomeTime = 0.2f;

    [Tooltip("Время возврата в док, если часть отпущена далеко от места")]
    public float goToDockTime = 0.3f;

    JigsawPuzzlePart _puzzlePart;

    JigsawPuzzlePart puzzlePart
    {
        get
        {
            if (_puzzlePart == null)
            {
                _puzzlePart = GetComponent<JigsawPuzzlePart>();
            }
            return _puzzlePart;
        }
    }

    RectTransform rt
    {
        get
        {
            return transform as RectTransform;
        }
    }

    bool
    isDragging;

    /// <summary>
    /// From the part's pivot to the grab point, in world space.
    /// </summary>
    Vector3
    moveOffset3;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The grab point is taken where the pointer goes down: a drag begins only after the pointer
        // has moved a little, and the point first pressed is the one that stays under the pointer.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out moveOffset3);
        moveOffset3 -= rt.TransformPoint(Vector3.zero);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Only a part waiting in its dock can be picked up.
        if (puzzlePart.state != JigsawPuzzlePart.State.Docked)
        {
            return;
        }
        isDragging = true;

        // The dock keeps its place while the part is out of it.
        StartMoving(JigsawPuzzlePart.State.Dragging);
        puzzlePart.OnBeginDrag();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }

        Vector3 touchPos3;
        // When the pointer misses the canvas plane, the part stays where it is.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(puzzlePart.puzzleControl.canvas.transform as RectTransform,
            eventData.position, eventData.pressEventCamera, out touchPos3))
        {
            rt.position = touchPos3 - moveOffset3;
        }
        puzzlePart.OnDrag();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }
        isDragging = false;
        puzzlePart.OnEndDrag();

        // Dropped near its cell the part is placed, anywhere else it goes back to its dock.
        if (puzzlePart.puzzleControl.IsNearToHome(puzzlePart))
        {
            GoToHome(goToHomeTime);
        }
        else
        {
            GoToDock(goToDockTime);
        }
    }

    /// <summary>
    /// Flies to targetPos, a point in canvas space, and waits there.
    /// </summary>
    public void GoToTargetPoint(float time, Vector2 targetPos)
    {
        StartMoving(JigsawPuzzlePart.State.Moving);
        StartCoroutine(doMove(time, targetPos, JigsawPuzzlePart.State.AtTargetPoint));
    }

    /// <summary>
    /// Flies to the part's dock, or with immediately set is put into it at once.
    /// </summary>
    public void GoToDock(float time, bool immediately = false)
    {
        if (immediately)
        {
            StopAllCoroutines();
            PutInDock();
            return;
        }
        StartMoving(JigsawPuzzlePart.State.Moving);
        StartCoroutine(doMove(time, Vector2.zero, JigsawPuzzlePart.State.Docked));
    }

    /// <summary>
    /// Flies to the part's cell. Its dock is removed at once, so the docks after it close up while
    /// the part flies.
    /// </summary>
    public void GoToHome(float time)
    {
        StartMoving(JigsawPuzzlePart.State.Moving);

        PuzzlePartDock dock = puzzlePart.dock;
        if (dock)
        {
            puzzlePart.dock = null;
            dock.dockControl.RemoveDock(dock);
            Destroy(dock.gameObject);
        }

        StartCoroutine(doMove(time, Vector2.zero, JigsawPuzzlePart.State.Home));
    }

    /// <summary>
    /// Stops any flight and moves the part under movingRoot, keeping where it is on screen.
    /// </summary>
    void StartMoving(JigsawPuzzlePart.State state)
    {
        StopAllCoroutines();
        rt.SetParent(puzzlePart.puzzleControl.movingRoot, true);
        // Drawn above the other moving parts.
        rt.SetAsLastSibling();
        puzzlePart.state = state;
    }

    /// <summary>
    /// The dock and the home cell are read every frame, so the part follows them when the docks
    /// close up or the screen is resized.
    /// </summary>
    Vector2 GetTargetPos(JigsawPuzzlePart.State endState, Vector2 targetPos)
    {
        if (endState == JigsawPuzzlePart.State.Docked)
        {
            return puzzlePart.dock.GetCanvasPos();
        }
        if (endState == JigsawPuzzlePart.State.Home)
        {
            return puzzlePart.GetPuzzlePartHomePos();
        }
        return targetPos;
    }

    void SetCanvasPos(Vector2 canvasPos)
    {
        rt.position = puzzlePart.puzzleControl.canvas.transform.TransformPoint(canvasPos);
    }

    IEnumerator doMove(float time, Vector2 targetPos, JigsawPuzzlePart.State endState)
    {
        Vector2 startPos = puzzlePart.GetCanvasPos();

        // Game time, so a time of 0.3 takes 18 frames at 60 frames a second; a time of 0 ends at
        // once.
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            SetCanvasPos(Vector2.Lerp(startPos, GetTargetPos(endState, targetPos), t / time));
            yield return 0;
        }

        if (endState == JigsawPuzzlePart.State.Docked)
        {
            PutInDock();
        }
        else
        if (endState == JigsawPuzzlePart.State.Home)
        {
            PutHome();
        }
        else
        {
            SetCanvasPos(targetPos);
            puzzlePart.state = endState;
        }
    }

    void PutInDock()
    {
        rt.SetParent(puzzlePart.dock.rt, false);
        rt.anchoredPosition = Vector2.zero;
        // The part takes the dock's scale.
        puzzlePart.state = JigsawPuzzlePart.State.Docked;
    }

    void PutHome()
    {
        rt.SetParent(puzzlePart.puzzleControl.puzzleRootObj, false);
        rt.anchoredPosition = puzzlePart.GetAnchoredHomePos();
        puzzlePart.state = JigsawPuzzlePart.State.Home;
        puzzlePart.puzzleControl.OnPuzzlePartHome(puzzlePart);
    }
}
