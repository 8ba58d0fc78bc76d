/*
 * Tells VehicleDelegates whether this sprite is on screen, once at start and again at every
 * visibility change.
 */
using UnityEngine;

public class DotManager : MonoBehaviour {

	void Start () {
		// Start sends the initial state because OnBecameVisible and OnBecameInvisible only fire on
		// later changes.
		if (gameObject.GetComponent<SpriteRenderer>().isVisible) {
			VehicleDelegates.Instance.DestionationVisible(true);
		} else {
			VehicleDelegates.Instance.DestionationVisible(false);
		}
	}


	void OnBecameVisible() {
		VehicleDelegates.Instance.DestionationVisible(true);
    }
   
	void OnBecameInvisible() {
		VehicleDelegates.Instance.DestionationVisible(false);
    }

}
