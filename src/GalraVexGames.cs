/*
 * Fades the vignette out while the Title scene loads unseen, plays the sound once, then after 1.7
 * s ramps the vignette up and activates the scene past 1e7.
 */
using UnityEngine;

public class GalraVexGames : MonoBehaviour
{
private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vig;
AsyncOperation loadL;
bool done;
float startTime;
bool soundPlayed;
bool activated;
	// Use this for initialization
	void Start ()
	{
		soundPlayed = false;
		startTime = Time.time;
		loadL = Application.LoadLevelAsync("Title");
		// Holding activation lets loading finish early without switching scenes before the ramp
		// ends.
		loadL.allowSceneActivation = false;
		activated = false;
		vig = GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
	}
	
	void FixedUpdate ()
	{
		if (activated)
		{
			return;
		}
		if (!done)
		{
			vig.intensity *= 0.8f;
			// The soundPlayed flag makes the sound play once, 0.8 s in.
			if (Time.time - startTime > 0.8f && !soundPlayed)
			{
				soundPlayed = true;
				GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			// Growth is geometric: from 1, intensity passes 1e7 after 18 physics steps.
			vig.intensity *= 2.5f;
			if (vig.intensity > 1e7f)
			{
				activated = true;
				loadL.allowSceneActivation = true;
				return;
			}
		}
		if (Time.time - startTime > 1.7f)
		{
			done = true;
		}
	}
}
