/*
 * Checks that a character's unlock flag reads 0 until set, is stored in PlayerPrefs under
 * CharacterUnlocked followed by its number, and leaves other numbers at 0.
 */
using UnityEngine;
using Xunit;

public class GameConstantsTests
{
    [Fact]
    public void Job26_CharacterUnlockFlagIsStoredUnderItsNumber()
    {
        PlayerPrefs.DeleteAll();
        Assert.Equal(0, GameConstants.GetCharacterUnlocked(3));
        GameConstants.SetCharacterUnlocked(3, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterUnlocked3"));
        Assert.Equal(1, GameConstants.GetCharacterUnlocked(3));
        Assert.Equal(0, GameConstants.GetCharacterUnlocked(4));
    }
}
