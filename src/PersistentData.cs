using UnityEngine;

/// <summary>
/// The player's progress, one instance kept across scenes; a later copy destroys its own
/// GameObject, as SoundManager does.
/// </summary>
public class PersistentData : MonoBehaviour
{
    public static PersistentData instance;

    public int selectedLevel = 1;
    public int unlockedIndustrial;
    public int unlockedNightCity;
    public int playerMoney;
    public int ticket;
    public int ownedCarIndex;
    public bool isRemovedAds;
    public bool isUnlockedNightCity;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            Load();
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Reads back what GameManager.Save writes; the ticket count is kept in PlayerPrefs instead.
    /// </summary>
    private void Load()
    {
        GameData gameData = LoadGameData();
        playerMoney = gameData.playerMoney;
        unlockedIndustrial = gameData.unlockedIndustrial;
        unlockedNightCity = gameData.unlockedNightCity;
        ownedCarIndex = gameData.ownedCarIndex;
        isRemovedAds = gameData.isRemovedAds;
        isUnlockedNightCity = gameData.isUnlockedNightCity;
        ticket = PlayerPrefs.GetInt(Constants.TICKET_AMOUNT, 0);
    }

    /// <summary>
    /// The saved game, with the same Encode settings as GameManager.Save; a new one on a first
    /// launch.
    /// </summary>
    public static GameData LoadGameData()
    {
        BayatGames.SaveGameFree.SaveGame.Encode = true;
        BayatGames.SaveGameFree.SaveGame.EncodePassword = Constants.ENCODE_PASSWORD;
        if (!BayatGames.SaveGameFree.SaveGame.Exists(Constants.GAME_DATA_FILE))
        {
            return new GameData();
        }
        return BayatGames.SaveGameFree.SaveGame.Load<GameData>(Constants.GAME_DATA_FILE);
    }
}
