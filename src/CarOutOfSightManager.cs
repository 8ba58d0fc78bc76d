using UnityEngine;

public class CarOutOfSightManager : MonoBehaviour {

	/// <summary>
	/// A car tagged OtherCar_Col coming back into sight cancels a pending 'lost' failure.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.transform.tag.Equals("OtherCar_Col"))
		{
			CancelInvoke("CheckDelay");
		}
	}
	
	public void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.transform.tag.Equals("OtherCar_Col"))
		{
			Invoke("CheckDelay", 3);
		}
	}
	
	void CheckDelay()
	{
		LevelDelegates.Instance.TimerOver("lost");

	}

	
}
