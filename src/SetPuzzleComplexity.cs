/*
 * Each toggle stands for one complexity level and starts on when its complecity equals
 * AppSettings.PuzzleComplexity. Switching it on stores that level and plays the sound; switching
 * it off writes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPuzzleComplexity : MonoBehaviour {

    Toggle toggle;
    public AudioClip toggleSound;
    public AppSettings.PuzzleComplexities complecity;

	void Start () {
        toggle = GetComponent<Toggle>();
        toggle.isOn = complecity == AppSettings.PuzzleComplexity;

        toggle.onValueChanged.AddListener(OnValueChanged);
	}

    public void OnValueChanged(bool isOn) {
        if(isOn) {
            AppSettings.PuzzleComplexity = complecity;
            MyUtils.PlayClip(toggleSound);
        }
    }
}
