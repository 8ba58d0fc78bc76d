/*
 * Stores per-character unlock flags in PlayerPrefs under "CharacterUnlocked" plus the character
 * number, for example CharacterUnlocked3 for character 3, and reads 0 when a flag was never set.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {
	public static string charcterUnlocked = "CharacterUnlocked";
	public static string hashCodeKey = "hashCodeKey";

    public static int textureNo;

	public static void SetCharacterUnlocked (int characterNo, int val){
		PlayerPrefs.SetInt (charcterUnlocked + characterNo, val);
	}

	public static int GetCharacterUnlocked (int characterNo){
		return PlayerPrefs.GetInt(charcterUnlocked+characterNo, 0);
	}
}
