/*
 * Gives buttons three play actions that forward to the JigsawPuzzleControl found with
 * FindObjectOfType at Start; before Start, or with no such control in the scene, the field is
 * null.
 */
using UnityEngine;

public class JigsawPuzzlePlayHelper : MonoBehaviour {

    JigsawPuzzleControl jigsawPuzzleControl;

    void Start () {
        jigsawPuzzleControl = FindObjectOfType<JigsawPuzzleControl>();
    }

    public void PlayCurrentPuzzle() {
        jigsawPuzzleControl.PlayCurrentPuzzle();
    }
    public void PlayNextPuzzle() {
        jigsawPuzzleControl.PlayNextPuzzle();
    }
    public void RePlayCurrentPuzzle() {
        jigsawPuzzleControl.RePlayCurrentPuzzle();
    }
}
