/*
 * A parental gate digit button. It copies its digit into a Text, in the editor as well, and passes
 * a click or the matching key press to the parent ParentalGate.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ParentalGateDigit : MonoBehaviour
{
	public string digit;

	public Text numberText;
	public ParentalGate parentalGate;

	// Use this for initialization
	void Start ()
	{
		if (!numberText)
			numberText = GetComponentInChildren<Text>();
        if (!parentalGate)
            parentalGate = GetComponentInParent<ParentalGate>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (digit != numberText.text) {
			numberText.text = digit;
		}

		// Input.inputString holds the characters typed this frame, so typing 5 triggers the button
		// whose digit is "5".
		if (Input.anyKeyDown && digit == Input.inputString) {
            Debug.Log("KeyPress: " + Input.inputString);	
            OnButtonPressed();
		}
	}

	public void OnButtonPressed()
	{
		parentalGate.OnDigitEntered(digit);
	}
}
