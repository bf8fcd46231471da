/*
 * Gives menu scripts the player's tickets and money, held in PersistentData.instance. Each setter
 * also updates UIManager's text and saves the value: tickets to PlayerPrefs, money into the saved
 * GameData file. Start shows both current values once.
 */
using UnityEngine;

/// <summary>
/// Menu-scene access to the player's cars, tickets and money; setting tickets or money shows the
/// new value and keeps it.
/// </summary>
public class Garage : MonoBehaviour
{
    public static Garage instance;
    public CarData carData;

    public int PlayerTicket
    {
        get { return PersistentData.instance.ticket; }
        set
        {
            PersistentData.instance.ticket = value;
            UIManager.instance.ticketText.text = value.ToString();
            PlayerPrefs.SetInt(Constants.TICKET_AMOUNT, value);
        }
    }

    public int PlayerMoney
    {
        get { return PersistentData.instance.playerMoney; }
        set
        {
            PersistentData.instance.playerMoney = value;
            UIManager.instance.moneyText.text = string.Format("{0:n0}", value);

            // Loading first keeps the other saved fields and sets SaveGame's Encode settings, so
            // the save below uses the same ones.
            GameData gameData = PersistentData.LoadGameData();
            gameData.playerMoney = value;
            BayatGames.SaveGameFree.SaveGame.Save<GameData>(Constants.GAME_DATA_FILE, gameData);
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UIManager.instance.ticketText.text = PlayerTicket.ToString();
        UIManager.instance.moneyText.text = string.Format("{0:n0}", PlayerMoney);
    }
}
