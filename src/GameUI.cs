using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game-scene UI: the end menus, the gear selector and its hint, and the tick shown for each bay.
/// </summary>
public class GameUI : MonoBehaviour
{
    public static GameUI instance;

    [Tooltip("Each carries a GameEndAnim, which plays its reveal when the menu is shown")]
    public GameObject gameOverMenu;
    public GameObject completedMenu;
    public Button skipLevelButton;
    public Button doubleGoldButton;
    public Text nextLevelText;
    public Text earnedGoldText;
    public GameObject gearAnimArrow;
    public GameObject tick;
    [Tooltip("The selected gear; 2 parks")]
    public int gear;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 1 shows the game-over menu, 2 the completed one.
    /// </summary>
    public void ShowGameEndMenu(int menu)
    {
        if (menu == 1)
        {
            gameOverMenu.SetActive(true);
        }
        else if (menu == 2)
        {
            completedMenu.SetActive(true);
        }
    }

    public void ResetCarInput()
    {
        EVP.VehicleController car = FindObjectOfType<EVP.VehicleController>();
        car.steerInput = 0f;
        car.throttleInput = 0f;
        car.brakeInput = 0f;
        car.handbrakeInput = 0f;
    }

    public void ShowTick()
    {
        tick.SetActive(true);
        LeanTween.scale(tick, Vector3.one, .3f).setEaseOutBounce();
    }
}
