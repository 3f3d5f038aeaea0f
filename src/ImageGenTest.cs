/*
 * Test actions. DoTest copies sourceTex's pixels into a new texture, shows it as a sprite and
 * writes the elapsed milliseconds into text. AssignImage shows the 256 by 256 region of sourceTex
 * that starts at (256, 256).
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageGenTest : MonoBehaviour {
    public Texture2D sourceTex;
    public Text text;

    public void DoTest() {
        float started = Time.realtimeSinceStartup;

        Color32[] pixels = sourceTex.GetPixels32();

        Texture2D texture = new Texture2D(sourceTex.width, sourceTex.height);
        texture.SetPixels32(pixels);

        // Apply uploads the copied pixels to the GPU, and its cost is included in the measured
        // time.
        texture.Apply();
        GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, sourceTex.width, sourceTex.height), new Vector2(0.5f, 0.5f));
        text.text = "" + (Time.realtimeSinceStartup - started) * 1000 + " ms";
    }

    public void AssignImage() {
        GetComponent<Image>().sprite = Sprite.Create(sourceTex, new Rect(256, 256, 256, 256), new Vector2(0.5f, 0.5f));
    }
}
