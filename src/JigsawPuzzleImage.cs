/*
 * Shows a puzzle's finished picture on a RawImage, together with a name label and an optional
 * creature sound. Init sets the texture and loads the spoken name and the sound from a PuzzleInfo.
 * StartImageTransition puts the old texture on an overlay and fades that overlay out over the new
 * picture. ShowImage fades the picture in or out through its CanvasGroup. PlayAnimalSound and
 * PlayAnimalSoundAndName run one coroutine that can show the name and wait for it, then zoom the
 * picture in, play the sound and zoom back out; isSoundPlaying keeps runs from overlapping. Start
 * has to run before Init, because Init uses the components that Start caches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using JALMENIA.GoogleDoc;

public class JigsawPuzzleImage : MonoBehaviour {
	public SoundLabel nameLabel;

	public PuzzleInfo puzzleInfo;

	public RawImage overlayImage;

	RawImage image;
	CanvasGroup imageCanvasGroup;
	CanvasGroup overlayCanvasGroup;

	AudioClip animalSound;
	AudioSource audioSource;
	public bool isSoundPlaying;

	/// <summary>
	/// Start does not fetch the AudioSource, so PlaySound and StopSound cache it here the first
	/// time either one needs it.
	/// </summary>
	void CheckAudioSource ()
	{
		if (audioSource == null)
		{
			audioSource = GetComponent <AudioSource> ();
		}
	}

	void Start () 
	{
		image = GetComponent <RawImage> ();
		imageCanvasGroup = GetComponent <CanvasGroup> ();
		overlayCanvasGroup = overlayImage.GetComponent <CanvasGroup> ();
		overlayCanvasGroup.alpha = 0;
		overlayImage.gameObject.SetActive (false);
	
		SetRaycastBlock (false);
		ShowName (false);
	}

	void DebugInit ()
	{
		nameLabel.SetTextSound (puzzleInfo.Name, puzzleInfo.LoadAnimalNameFromRes ());
		animalSound = puzzleInfo.LoadAnimalSoundFromRes ();
	}

	void Update () 
	{
	}

	public void Init (Texture texture, PuzzleInfo puzzleInfo)
	{
		image.texture = texture;
		// A null argument keeps the PuzzleInfo already assigned, for example one set in the
		// Inspector, and the lines below always read this.puzzleInfo.
		if (puzzleInfo != null)
		{
			this.puzzleInfo = puzzleInfo;
		}

		nameLabel.SetTextSound (this.puzzleInfo.Name, this.puzzleInfo.LoadAnimalNameFromRes ());
		nameLabel.gameObject.SetActive (false);
		gameObject.SetActive (true);
		// Stops every coroutine on this component, including fades and zooms, clears
		// isSoundPlaying and resets the zoom to 1.
		StopSound ();

		animalSound = this.puzzleInfo.LoadAnimalSoundFromRes ();

		SetRaycastBlock (false);
	}

	public void SetRaycastBlock (bool blockRaycast)
	{
		imageCanvasGroup.blocksRaycasts = blockRaycast;
	}

	public void StartImageTransition (Texture texture, PuzzleInfo puzzleInfo, float time)
	{
		overlayImage.texture = image.texture;
		overlayImage.gameObject.SetActive (true);
		overlayCanvasGroup.alpha = 1;
		// Init runs StopAllCoroutines, so it has to come before the fade is started, or it would
		// cancel the new fade.
		Init (texture, puzzleInfo);
		StartCoroutine (doShowHideCanvasGroup (overlayCanvasGroup, false, time));
	}

	public void ShowImage (bool show, float time)
	{
		if (show)
		{
			gameObject.SetActive (true);
		}
		else
		if (!gameObject.activeSelf)
		{
			// Hiding an object that is already inactive does nothing, because a coroutine could
			// not run on it.
			return;
		}

		// Durations of 0.01 s or less switch at once instead of fading.
		if (time > 0.01f)
		{
			StartCoroutine (doShowHideImage (show, time));
		}
		else
		{
			gameObject.SetActive (show);
			imageCanvasGroup.alpha = show ? 1.0f : 0.0f;
			ShowName (false);
		}
	}

	IEnumerator doShowHideCanvasGroup (CanvasGroup cg, bool show, float time)
	{
		float startAlpha =  show ? 0.0f : 1.0f;
		float stopAlpha =  show ? 1.0f : 0.0f;

		float t = time;
		while (t>0)
		{
			// t counts down from time to 0, so the alpha moves from startAlpha to stopAlpha; with
			// time 0.5 and t 0.25 a fade-out is at alpha 0.5.
			cg.alpha = Mathf.Lerp (stopAlpha, startAlpha, t / time);
			t -= Time.deltaTime;
			yield return 0;
		}

		// The loop ends before the exact end value is set, so it is assigned here.
		cg.alpha = stopAlpha;

		if (!show)
		{
			cg.gameObject.SetActive (false);
		}
	}

	IEnumerator doShowHideImage (bool show, float time)
	{
		float startAlpha =  show ? 0.0f : 1.0f;
		float stopAlpha =  show ? 1.0f : 0.0f;

		float t = time;
		while (t>0)
		{
			imageCanvasGroup.alpha = Mathf.Lerp (stopAlpha, startAlpha, t / time);
			t -= Time.deltaTime;
			yield return 0;
		}

		imageCanvasGroup.alpha = stopAlpha;

		if (!show)
		{
			gameObject.SetActive (false);
			ShowName (false);
		}
	}

	public void ShowName (bool show)
	{
		nameLabel.gameObject.SetActive (show);
	}

	public void PlayAnimalSound ()
	{
		// This call needs a loaded sound, while PlayAnimalSoundAndName runs without one so that
		// the name is still spoken.
		if (animalSound && !isSoundPlaying)
		{	
			StartCoroutine (doPlayAnimalSound (false));
		}
	}

	public void PlayAnimalSoundAndName ()
	{
		if (!isSoundPlaying)
		{	
			StartCoroutine (doPlayAnimalSound (true));
		}
	}

	IEnumerator doPlayAnimalSound (bool showName)
	{
		isSoundPlaying = true;

		if (showName)
		{
			ShowName (true);
			yield return new WaitForSeconds (nameLabel.GetAudioLength ());
		}

		// Each check after a wait ends the sequence if isSoundPlaying was cleared during that
		// wait.
		if (!isSoundPlaying)
			yield break;

		if (animalSound)
		{	
			// The zoom-in coroutine and this wait both last 0.2 s, so the sound starts once the
			// picture is fully enlarged.
			StartCoroutine (doScaleImage (1.0f, 1.05f, 0.2f));
			yield return new WaitForSeconds (0.2f);

			if (!isSoundPlaying)
				yield break;

			// PlaySound returns the clip length, so the zoom-out waits until the sound has
			// finished.
			yield return new WaitForSeconds (PlaySound (animalSound));

			if (!isSoundPlaying)
				yield break;

			StartCoroutine (doScaleImage (1.05f, 1.0f, 0.2f));
			yield return new WaitForSeconds (0.2f);
		}

		isSoundPlaying = false;
	}

	float PlaySound (AudioClip clip)
	{
		CheckAudioSource ();
		audioSource.clip = clip;
		audioSource.Play ();
		return clip.length;
	}

	void StopSound ()
	{
		CheckAudioSource ();
		isSoundPlaying = false;
		ApplyImageScale (1);
		audioSource.Stop ();
		StopAllCoroutines ();
	}

	IEnumerator doScaleImage (float startScale, float stopScale, float time)
	{
		float t = time;
		while (t>0)
		{
			float scale = Mathf.Lerp (stopScale, startScale, t / time);

			// Clearing the flag stops the zoom and leaves the scale as it is; StopSound resets it
			// to 1 itself.
			if (!isSoundPlaying)
				yield break;

			ApplyImageScale (scale);
			t -= Time.deltaTime;
			yield return 0;
		}

		if (!isSoundPlaying)
			yield break;

		ApplyImageScale (stopScale);
	}

	/// <summary>
	/// Zooms by showing only a centred part of the texture: at scale 1.05 the width and height are
	/// about 0.952 and x and y about 0.024, while scale 1 shows the whole texture.
	/// </summary>
	void ApplyImageScale (float scale)
	{
		Rect rect = new Rect ();
		rect.width = 1 / scale;
		rect.height = rect.width;
		rect.x = (1 - 1 / scale) / 2;
		rect.y = rect.x;
		image.uvRect = rect;
	}
}
