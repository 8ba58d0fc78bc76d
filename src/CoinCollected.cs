/*
 * Collects a coin when the Bike touches it: plays a sound, hides the coin and adds to the shared
 * count in GPUIController, which drives the on-screen counter and, at the total, level completion.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CoinCollected : MonoBehaviour {

	
	public GPUIController gpui;

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.transform.tag.Equals("Bike"))
		{

			SoundDelegate.Instance.coincollectedsound();

			// Hiding the mesh and disabling the collider keeps the object alive for the coroutine
			// below while stopping a second pickup.
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;

			gpui.coinsCollected += 1;

			gpui.CoinBar_collected.transform.GetChild (1).gameObject.GetComponent<Text> ().text = gpui.coinsCollected + "";
			if (gpui.coinsCollected == gpui.totalCoins) {
				StartCoroutine (LevelComplete ());
			}
		}

	}

	IEnumerator LevelComplete()
	{
		yield return new WaitForSeconds (3f);
		gpui.ShowCompleteDialog ();
	}

}
