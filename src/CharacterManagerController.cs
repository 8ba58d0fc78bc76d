using UnityEngine;

public class CharacterManagerController : MonoBehaviour {

		private TrafficCarController TrafficController;


		void Start () {
			TrafficController = gameObject.GetComponent<TrafficCarController>();

		}


		public void OnTriggerEnter(Collider collider)
		{
				if(collider.gameObject.transform.tag.Equals("Traffic"))
				{
					TrafficController.StopMoving ();
				}

				// Child 0 turns on for any entering collider but turns off only when a collider
				// not tagged Traffic exits.
				gameObject.transform.GetChild (0).gameObject.SetActive(true);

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
