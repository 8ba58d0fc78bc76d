/*
 * When the Bike enters this trigger, plays about 2.75 real seconds of slow motion with a cinematic
 * camera, restores normal time and then shows the level fail dialog.
 */
using UnityEngine;
using System.Collections;

public class FallingFailure : MonoBehaviour {

	private RCC_Camera rccCamera;

	void OnEnable()
	{
		rccCamera = FindObjectOfType<RCC_Camera>();
	}


	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other.gameObject.name);

		if (other.gameObject.CompareTag("Bike"))
		{
			
			StartCoroutine(littleSloMo());

		}

	}

	IEnumerator littleSloMo(bool isTrue= false)
	{

		Time.timeScale = 0.2f;
		// Physics step shrinks with the time scale, 0.02 × 0.2 = 0.004, so physics keeps 50 steps
		// per game second during slow motion.
		Time.fixedDeltaTime = 0.02f * 0.20f;

		rccCamera.ChangeCamera (RCC_Camera.CameraMode.CINEMATIC);

		// Realtime wait is required: a scaled wait of 2.75 s at scale 0.2 would last 13.75 real
		// seconds.
		yield return new WaitForSecondsRealtime (2.75f);
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;

		GameDelegates.Instance.ShowLevelFailDialog();
	}
}
