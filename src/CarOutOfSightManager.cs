using UnityEngine;

public class CarOutOfSightManager : MonoBehaviour {

	/// <summary>
	/// Any collider entering, whatever its tag, cancels a pending 'lost' failure.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		
			CancelInvoke("CheckDelay");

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
