/*
 * Runs a popup's lifecycle. Open stores the message and close callback, builds a tinted
 * full-screen backdrop on the canvas and schedules the open sound with Invoke. Close starts the
 * close animation with EasyTween or an Animator and fades the backdrop; half a second later it
 * calls the callback and destroys the backdrop, its generated sprite and texture, and the popup.
 * Open must run before Close for the backdrop and callback to exist, and closeSilent, set only by
 * CloseSilent, mutes the close sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MyPopup : MonoBehaviour {

    /// <summary>
    /// Receives the closing popup just before it is destroyed.
    /// </summary>
    public delegate void OnDialogClosed(MyPopup myPopup);

    public Canvas canvas;
    /// <summary>
    /// Near-black at 60% opacity: 10/255 per channel, alpha 0.6.
    /// </summary>
    public Color backgroundColor = new Color(10f / 255, 10f / 255, 10f / 255, 0.6f);
    public AudioClip openSound;
    public AudioClip closeSound;

    /// <summary>
    /// Public so MyPopupMessage can read it in its Start.
    /// </summary>
    public string message;
    private GameObject m_background;

    private OnDialogClosed onDialogClosed;
    private bool closeSilent;
    /// <summary>
    /// Set by the first Close, so a second one before the popup is gone does nothing.
    /// </summary>
    private bool isClosing;
    
	public void Open (string message = "", OnDialogClosed onDialogClosed = null) {
        this.message = message;
        this.onDialogClosed = onDialogClosed;
        AddBackground();
        Invoke("PlaySound", 0f);
	}

    void PlaySound() {
        MyUtils.PlayClip(openSound);
    }

    /// <summary>
    /// Uses the callback stored by Open.
    /// </summary>
    public void Close() {
        Close(onDialogClosed);
    }

    public void CloseSilent() {
        closeSilent = true;
        Close(onDialogClosed);
    }

    /// <summary>
    /// The argument replaces the stored callback for this close only; null skips the callback.
    /// </summary>
    public void Close(OnDialogClosed onDialogClosed) {
        if(isClosing) {
            return;
        }
        isClosing = true;
        EasyTween easyTween = GetComponent<EasyTween>();
        if(easyTween) {
            easyTween.ChangeSetState(true);
            easyTween.OpenCloseObjectAnimation();
        } else {
            Animator animator = GetComponent<Animator>();
            if(animator) {
                // Plays Close only when layer 0 is in the Open state; in any other state no
                // animation plays, but the popup is still destroyed.
                if(animator.GetCurrentAnimatorStateInfo(0).IsName("Open")) {
                    animator.Play("Close");
                }
            } else {
                Debug.LogError("* Dialog Close: animation not defined!");
            }
        }
        if(!closeSilent) {
            MyUtils.PlayClip(closeSound);
        }
        RemoveBackground();
        StartCoroutine(RunPopupDestroy(onDialogClosed));
    }

    IEnumerator RunPopupDestroy(OnDialogClosed onDialogClosed = null) {
        // 0.5 s outlasts the 0.2 s backdrop fade started by RemoveBackground.
        yield return new WaitForSeconds(0.5f);        
        if (onDialogClosed != null) {
            onDialogClosed(this);
        }
        if(m_background) {
            // The backdrop's runtime sprite and texture go with it.
            Sprite backgroundSprite = m_background.GetComponent<Image>().sprite;
            Destroy(backgroundSprite.texture);
            Destroy(backgroundSprite);
        }
        Destroy(m_background);
        Destroy(gameObject);
    }

    void AddBackground() {
        //create a background texture
        Texture2D backgroundTexture = new Texture2D(1, 1);
        // A 1x1 texture in the backdrop colour, stretched by the anchors below, tints the whole
        // canvas.
        backgroundTexture.SetPixel(0, 0, backgroundColor);
        backgroundTexture.Apply();

        //create image background
        m_background = new GameObject("PopupBackground");
        var image = m_background.AddComponent<Image>();
        Rect rect = new Rect(0, 0, backgroundTexture.width, backgroundTexture.height);
        Sprite backgroundSprite = Sprite.Create(backgroundTexture, rect, new Vector2(0.5f, 0.5f), 1);
        image.material.mainTexture = backgroundTexture;
        image.sprite = backgroundSprite;
        // Starts fully transparent and fades in over 0.4 s.
        image.canvasRenderer.SetAlpha(0.0f);
        image.CrossFadeAlpha(1f, 0.4f, false);
        
        // Falls back to the GameObject named Canvas; MyPopupOpener and the ParentalGate components
        // assign canvas before calling Open.
        if(!canvas) {
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        }
        m_background.transform.localScale = new Vector3(1, 1, 1);
        RectTransform rt = m_background.transform as RectTransform;
        // Anchors 0 to 1 with a zero sizeDelta stretch the backdrop to fill its parent.
        rt.anchorMin = new Vector2(0, 0);
        rt.anchorMax = new Vector2(1, 1);
        rt.sizeDelta = new Vector2(0, 0);

        // worldPositionStays false keeps the local settings above. Inserting the backdrop at the
        // popup's sibling index moves the popup one slot later, so it draws above the backdrop.
        m_background.transform.SetParent(canvas.transform, false);
        m_background.transform.SetSiblingIndex(transform.GetSiblingIndex());
    }
    
    void RemoveBackground() {        
        // Only fades here; RunPopupDestroy removes the object later.
        if(m_background) {
            Image image = m_background.GetComponent<Image>();
            if (image != null) {
                image.CrossFadeAlpha(0f, 0.2f, false);
            }
        }
    }
}
