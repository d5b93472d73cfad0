using UnityEngine;

public class GalraVexGames : MonoBehaviour
{
private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vig;
AsyncOperation loadL;
bool done;
float sT;
bool arg;
bool OKAY;
	// Use this for initialization
	void Start ()
	{
		arg = false;
		sT = Time.time;
		// Loading starts at once but activation is held back, so the title scene is ready when the
		// fade-out ends.
		loadL = Application.LoadLevelAsync("Title");
		loadL.allowSceneActivation = false;
		OKAY = false;
		vig = GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
	}
	
	void FixedUpdate ()
	{
		if (OKAY)
		{
			return;
		}
		if (!done)
		{
			vig.intensity *= 0.8f;
			// The arg flag makes the sound play once, 0.8 s in.
			if (Time.time - sT > 0.8f && !arg)
			{
				arg = true;
				GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			// Intensity grows 2.5x per fixed step until it passes 1e7, then the title scene is
			// activated.
			vig.intensity *= 2.5f;
			if (vig.intensity > 1e+07f)
			{
				OKAY = true;
				loadL.allowSceneActivation = true;
				return;
			}
		}
		if (Time.time - sT > 1.7f)
		{
			done = true;
		}
	}
}
