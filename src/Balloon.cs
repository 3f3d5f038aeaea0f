/*
 * Moves a UI balloon upward each frame and destroys it once it rises past a height limit. A
 * pointer press pops it: it shows the particle object, fades every child image, plays a sound and
 * destroys the balloon after destroyDelay.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Balloon : MonoBehaviour, IPointerDownHandler {
    public ParticleSystem balloonPopParticle;
    public AudioClip[] popSounds;
    private RectTransform rt;
    public float speed = 1;
    public float destroyDelay = 0.8f;
    /// <summary>
    /// При достижении этой высоты уничтожаем
    /// </summary>
    [Tooltip("При достижении этой высоты уничтожаем")]
    public float destroyY = 500;

    void Start() {
        rt = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update() {
        // speed is in anchored units per second, because it is scaled by Time.deltaTime.
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + speed * Time.deltaTime);

        // Check if offscreen
        if (rt.anchoredPosition.y - rt.rect.height > destroyY) {
            Destroy(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        balloonPopParticle.gameObject.SetActive(true);

        Image[] images = GetComponentsInChildren<Image>();
        foreach (Image image in images) {
            image.CrossFadeAlpha(0, 0.01f, true);
            // Turning off raycastTarget keeps the fading images from taking more presses during
            // the destroy delay.
            image.raycastTarget = false;
        }

        Destroy(gameObject, destroyDelay);
        // In 30 of 100 cases a random clip is picked, which may again be the first one; otherwise
        // the first clip plays, so popSounds needs at least one entry.
        AudioClip clip = popSounds[0];
        if (UnityEngine.Random.Range(0, 100) < 30) {
            clip = popSounds[UnityEngine.Random.Range(0, popSounds.Length)];
        }
        MyUtils.PlayClip(clip, false);
    }
}
