/*
 * In debug mode, a quick repeat click on the puzzle sheet sends the piece for the clicked grid
 * cell to its home position. The play hotkey calls DebugPlayFinish on the JigsawPuzzleControl on
 * the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DebugCompletePazzle : MonoBehaviour, IPointerClickHandler {
    public KeyCode hotKeyPlay = KeyCode.P;
    public KeyCode hotKeyNext = KeyCode.N;
    bool isShiftKeyDownOrNotEditor = true;

    float doubleClickTimeout;

    public void OnPointerClick(PointerEventData eventData) {

        // если в Debug режиме, то по двойному щелчку на части пазла ее сразу ставим на место
        if (AppInfo.IsDebugMode && isShiftKeyDownOrNotEditor && !MyUtils.IsTimeoutReached(ref doubleClickTimeout, 0.25f)) {

            RectTransform rt = (RectTransform)transform;
            // eventData.position - позиция клика на экране:
            Vector3 localClickPoint;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out localClickPoint);
            // Adding half the size moves the origin from the rect center to its corner, so the
            // result runs from 0 to the sheet size. With width 800, a local x of -100 becomes 300.
            localClickPoint = rt.InverseTransformPoint(localClickPoint) + new Vector3(rt.rect.width / 2, rt.rect.height / 2);  // результат от 0 до размера области пазла

            JigsawPuzzleControl puzzlesheet = GetComponent<JigsawPuzzleControl>();

            // The index is the coordinate divided by the cell size. With 4 columns and width 800 a
            // cell is 200 wide, so x 300 maps to column 1. A click exactly on the far edge yields
            // the column count and matches no part.
            int px = (int)(localClickPoint.x / (rt.rect.width / puzzlesheet.puzzleParts.GetLength(0)));
            int py = (int)(localClickPoint.y / (rt.rect.height / puzzlesheet.puzzleParts.GetLength(1)));

            // All parts are scanned because a part is matched by its posX and posY, not by its
            // array slot.
            foreach (JigsawPuzzlePart part in puzzlesheet.puzzleParts) {
                if (part.posX == px && part.posY == py) {
                    // Pieces already home are left where they are.
                    if (part.state != JigsawPuzzlePart.State.Home) {
                        Debug.Log("DEBUG: GoHome(): " + part.PuzzlePartName);
                        part.GetComponent<PuzzlePartDragHandler>().GoToHome(0.2f);
                    }
                }
            }
        }
    }

    void LateUpdate() {
        if (AppInfo.IsDebugMode) {

            // KeyCode.None turns the hotkey off.
            if (hotKeyPlay != KeyCode.None && Input.GetKeyDown(hotKeyPlay)) {
                GetComponent<JigsawPuzzleControl>().DebugPlayFinish();
            }
        }
    }


}
