/*
 * At Start, fills the Text with MyMusic's credit string, trimmed.
 */
using UnityEngine;
using UnityEngine.UI;


public class SetCreditsText : MonoBehaviour {
    void Start() {
        Text txt = GetComponent<Text> ();

        txt.text = MyMusic.GetCCInfo().Trim();
    }
}
