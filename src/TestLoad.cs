using UnityEngine;

public class TestLoad : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// Triggers the PuzzleLevels static constructor, which loads the levels sheet.
		var n = PuzzleLevels.categories [0].Name;
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
