/*
 * Halts this object's traffic car while a Traffic-tagged collider is inside its trigger and
 * resumes it on exit; any other collider toggles child 0 instead.
 */
using UnityEngine;

public class CharacterManagerController : MonoBehaviour {

		private TrafficCarController TrafficController;


		void Start () {
			// Cached once here; both trigger handlers call into it and expect it on this same
			// object.
			TrafficController = gameObject.GetComponent<TrafficCarController>();

		}


		public void OnTriggerEnter(Collider collider)
		{
				if(collider.gameObject.transform.tag.Equals("Traffic"))
				{
					TrafficController.StopMoving ();
				}
				else
				{
					// Child 0 shows while a collider not tagged Traffic is inside; its exit hides it.
					gameObject.transform.GetChild (0).gameObject.SetActive(true);
				}

		}

		public void OnTriggerExit(Collider collider)
		{
				if(collider.gameObject.transform.tag.Equals("Traffic"))
				{
					TrafficController.StartMoving ();
				}
				else
				{
					gameObject.transform.GetChild (0).gameObject.SetActive(false);
				}

		}
}
