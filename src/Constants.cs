/// <summary>
/// Tags, PlayerPrefs keys and save settings shared by the scripts.
/// </summary>
public static class Constants
{
    public const string PLAYER_TAG = "Player";
    public const string OBSTACLE_TAG = "Obstacle";
    // The parking bay that TriggerFront and TriggerBack must both be inside.
    public const string FINISH_TAG = "Finish";

    public const string TICKET_AMOUNT = "ticket_amount";
    public const string IS_UNLIMITED = "is_unlimited";
    public const string UNLIMITED_TIME_KEY = "unlimited_time";

    public const string GAME_DATA_FILE = "gameData";
    public const string ENCODE_PASSWORD = "carParkingGameData";
}
