// Stand-in for the Standard Assets image effect VignetteAndChromaticAberration: it holds the
// intensity that GalraVexGames fades; nothing is drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity;
	}
}
