/*
 * Lets the puzzle be generated again, either by ticking generate in the Inspector or from a button
 * that reads one number and uses it for both columns and rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class JigsawPuzzleTester : MonoBehaviour {

	public JigsawPuzzleControl puzzleControl;

	public Vector2 puzzleColumnRowCount = new Vector2 (3, 3);

	public InputField columnCount;

	public bool generate;

	void Start () 
	{
		generate = false;
	}

	void Update () 
	{
		if (generate)
		{
			Generate ();
			generate = false;
		}
	}

	void Generate ()
	{

		puzzleControl.Generate ((int)puzzleColumnRowCount.x, (int)puzzleColumnRowCount.y);
	}

	public void GenerateButton ()
	{
		puzzleColumnRowCount = new Vector2 (int.Parse (columnCount.text), int.Parse (columnCount.text));
		Generate ();
	}
}
