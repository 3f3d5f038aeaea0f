/*
 * Forwards play and replay requests to the JigsawPuzzleControl that FindObjectOfType returns, so
 * UI events can reach it without a stored reference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class JigsawPuzzleControlHelper : MonoBehaviour
{
    void Start()
    {

    }

    public
    void PlayCurrentPuzzle()
    {
        FindObjectOfType<JigsawPuzzleControl>().PlayCurrentPuzzle();
    }

    public
    void RePlayCurrentPuzzle()
    {
        FindObjectOfType<JigsawPuzzleControl>().RePlayCurrentPuzzle();
    }

}
