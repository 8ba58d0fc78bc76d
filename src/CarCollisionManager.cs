/*
 * Reports a hit through VehicleDelegates whenever a trigger tagged OtherCar_Col enters.
 */
using UnityEngine;

public class CarCollisionManager : MonoBehaviour {

	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.transform.tag.Equals("OtherCar_Col"))
		{
			VehicleDelegates.Instance.CarHit ();
		}
		
	}

}
