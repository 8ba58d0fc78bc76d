/*
 * Fails the level as "criminal" when a car tagged OtherCar_Col stays inside this trigger for five
 * seconds, or when it leaves the trigger after four or more entries; the danger bar is active
 * while the car is inside.
 */
using UnityEngine;

public class CarDangerManager : MonoBehaviour {

	private int count;

	public void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.transform.tag.Equals("OtherCar_Col"))
		{
			count += 1;
			// Each entry schedules a failure check; any exit cancels every pending one.
			Invoke("CheckDelay", 5);

			GameDelegates.Instance.InitDangerBar (true);
		}
	}

	public void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.transform.tag.Equals("OtherCar_Col"))
		{
			CancelInvoke("CheckDelay");

			GameDelegates.Instance.InitDangerBar (false);

			// count only ever grows, so it totals entries over the component's life; the fourth
			// exit sees count 4 and fails.
			if (count > 3) {
				LevelDelegates.Instance.TimerOver ("criminal");
			}
		}
	}

	void CheckDelay()
	{
		LevelDelegates.Instance.TimerOver("criminal");
	}


}
