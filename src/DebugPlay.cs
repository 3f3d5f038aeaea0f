/*
 * Button handler that finishes the puzzle in the scene through DebugPlayFinish, or toggles
 * debugPanel when no puzzle is present.
 */
using UnityEngine;

public class DebugPlay : MonoBehaviour {
    public bool playByKeycode;
    public GameObject debugPanel;

    void Start() {

    }

    public void DebugPlayNow() {
        JigsawPuzzleControl puzzle = FindObjectOfType<JigsawPuzzleControl>();
        if (puzzle) {
            puzzle.DebugPlayFinish();
        }
        else if (debugPanel) {
            debugPanel.SetActive(!debugPanel.activeSelf);
        }
    }
}
