/*
 * Links game audio events to AudioSources. Start adds handlers to SoundDelegate.Instance. Bool
 * handlers play their source on true and stop it on false, while parameterless ones only play or
 * only stop one source. The four voice methods at the end are not subscribed in Start.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    /// <summary>
    /// Each source is assigned in the Inspector; the handler using an unassigned one throws when
    /// raised.
    /// </summary>
    public AudioSource gamePlaySound_Normal,gamePlaySound_PoliceChase,gamePlaySound_CriminalChase,
	buttonClick, coinsound, levelCompleteSound, levelFailSound,goGoGo,catchCar,inHurry,keepQuite,bikeSound;

	/// <summary>
	/// Handlers are only added, never removed, and events raised before Start runs are not heard
	/// here.
	/// </summary>
	private void Start()
	{
		SoundDelegate.Instance.GamePlayNormalSound += PlayGamePlayNormal;
        SoundDelegate.Instance.GamePlayPoliceChaseSound += PlayGamePlayPolice;
        SoundDelegate.Instance.GamePlayCriminalChaseSound += PlayGamePlayCriminal;
		SoundDelegate.Instance.LevelSuccessSound += PlayLevelComplete;
		SoundDelegate.Instance.LevelFailSound += PlayLevelFail;
		SoundDelegate.Instance.ButtonClickSound += PlayButtonClick;
		SoundDelegate.Instance.coincollectedsound += PlayCoinsSound;
		SoundDelegate.Instance.StopBikeSounds += StopBikeSound;
		SoundDelegate.Instance.StartBikeSounds += PlayBikeSound;
	}

	/// <summary>
	/// AudioSource.Play restarts the clip from the beginning if it is already playing.
	/// </summary>
	public void PlayGamePlayNormal(bool flag)
    {
        if (flag)
        {
			gamePlaySound_Normal.Play();
        }
		else
		{
			gamePlaySound_Normal.Stop();
		}
    }
    public void PlayGamePlayPolice(bool flag)
	{
		if (flag)
		{
			gamePlaySound_PoliceChase.Play();
		}
		else
		{
			gamePlaySound_PoliceChase.Stop();
		}
	}
    public void PlayGamePlayCriminal(bool flag)
    {
        if (flag)
        {
            gamePlaySound_CriminalChase.Play();
        }
        else
        {
            gamePlaySound_CriminalChase.Stop();
        }
    }
	public void PlayButtonClick()
	{
		buttonClick.Play();
	}

	public void PlayCoinsSound()
	{
		coinsound.Play();
	}

	/// <summary>
	/// Paired with PlayBikeSound below through the StopBikeSounds and StartBikeSounds events.
	/// </summary>
	public void StopBikeSound()
	{
		bikeSound.Stop();
	}

	public void PlayBikeSound()
	{
		bikeSound.Play();
	}

	public void PlayLevelComplete(bool flag)
	{
		if (flag)
		{
			levelCompleteSound.Play();
		}
		else
		{
			levelCompleteSound.Stop();
		}
	}

	public void PlayLevelFail(bool flag)
	{
		if (flag)
		{
			levelFailSound.Play();
		}
		else
		{
			levelFailSound.Stop();
		}
	}

	/// <summary>
	/// Not subscribed in Start, so these play only when called directly.
	/// </summary>
	public void PlayGoGo()
	{
		goGoGo.Play();
	}
	public void PlayCatchCar()
	{
		catchCar.Play();
	}
	public void PlayInHurry()
	{
		inHurry.Play();
	}
	public void PlayKeepQuite()
	{
		keepQuite.Play();
	}
}
