using System;

/// <summary>
/// What GameManager.Save writes to Constants.GAME_DATA_FILE. A new one is a first launch: levels
/// start at 1.
/// </summary>
[Serializable]
public class GameData
{
    public string carStrings;
    public int playerMoney;
    public int unlockedIndustrial = 1;
    public int unlockedNightCity = 1;
    public int ownedCarIndex;
    public bool isRemovedAds;
    public bool isUnlockedNightCity;
}
