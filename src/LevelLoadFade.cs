using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A full-screen fade, instantiated from a prefab; it destroys itself when done.
/// </summary>
public class LevelLoadFade : MonoBehaviour {

	/// <summary>
	/// Fades this object's Image to the color over the first half of the seconds and, with fadeBack,
	/// back to clear over the second half, then destroys the object.
	/// </summary>
	public void FadeAndLoadLevel2 (Color color, float seconds, bool fadeBack)
	{
		StartCoroutine (Fade (color, seconds, fadeBack));
	}

	IEnumerator Fade (Color color, float seconds, bool fadeBack)
	{
		Image image = GetComponent<Image> ();
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			float half = 2 * t / seconds;
			color.a = half <= 1 || !fadeBack ? System.Math.Min (half, 1) : 2 - half;
			image.color = color;
			yield return null;
		}
		Destroy (gameObject);
	}
}
