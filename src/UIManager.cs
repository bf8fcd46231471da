/*
 * Holds Inspector-assigned references to the main menu, garage, game mode, settings, gift, ticket,
 * loading and IAP popup UI, exposed through one static instance. Awake keeps the first instance
 * and destroys any later GameObject carrying this component. Apart from that, the only behaviour
 * here is hiding the IAP popup.
 */
using UnityEngine;
using UnityEngine.UI;



public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies leave it unchanged and destroy themselves, so it keeps
    /// pointing at the first manager until that object is destroyed.
    /// </summary>
    public static UIManager instance;

    #region Main Menu
    [Header("MainMenu")] 
    [Tooltip("0:gameModes, 1:garage, 2:settings, 3:dailyBonus, 4:gift, 5:iap, 6:starterPackButton")]
    public RectTransform[] mainButtons;
    public RectTransform menuUp;
    public RectTransform menuDown;
    public GameObject touchToStart;
    public GameObject gameLogo;
    public Text moneyText;
    public Text ticketText;
    #endregion
    [Space(5)]
    #region Garage
    [Header("Garage")] [Tooltip("0:Car name, 1:CarPrice, 2:Power, 3:Handling, 4:Braking")] 
    public Text[] garageTexts;
    public Slider[] carValues;
    public Button screenshotButton;
    public Button nextButton;
    public GameObject carLock;
    public GameObject garageBuy;
    public GameObject garageBuyIAP;
    public GameObject buyPopUp;
    public Sprite[] buySpriteIcons;
    #endregion
    [Space(5)]
    #region Game Modes
    [Header("Game Modes")] 
    public Button nightCityModeButton;
    public Button playButton;
    public Button notEnoughTicketButton;
    public GameObject levelSelectIndustrial;
    public GameObject levelSelectNightCity;
    public GameObject playMenu;
    public RectTransform arrowIndustrial;
    public RectTransform arrowNightCity;
    public RectTransform imgRectIndustrial;
    public RectTransform imgRectNightCity;
    public Text earnGoldText;
    public Text requiredTicketText;
    public Text stageText;
    public Text processIndustrialText;
    public Text processNightCityText;
    public Sprite[] pinSprites;
    #endregion
    [Space(5)]
    #region Settings
    [Header("Settings")]
    public Slider musicSlider;
    public Slider fxSlider;

    [Tooltip("0:Control, 1:Graphic Quality")] 
    public Text[] configTexts;
    public Sprite[] languageFlags;
    public Image languageFlag;
    #endregion
    [Space(5)]
    #region Gift
    [Header("Gift")]
    public Image[] ticks;
    public Image[] likeButtonImgs;
    #endregion
    [Space(5)]
    #region Ticket
    [Header("Ticket")]
    public Button takeTicketButton;
    public Button unlimitedTicketButton;
    public Text nextTicketText;
    #endregion
    [Space(5)]
    #region Others
    [Header("Others")]
    public RectTransform fadeImage;
    public RectTransform ticketPanel;
    public RectTransform starterPackPanel;
    public GameObject loading;
    public Image loadingImg;
    public GameObject iapPopUp;
    public Text iapPopText;
    #endregion
    #region Unity Functions
    /// <summary>
    /// Awake runs before any Start in the loaded scene, so code reading instance from its own Start
    /// already finds it set.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroys the whole GameObject, not just this component, so every other component on
            // a duplicate goes with it.
            Destroy(gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Only hides the popup; iapPopText keeps whatever text it last held until something sets it
    /// again.
    /// </summary>
    public void CloseIapPopUp(){
        iapPopUp.SetActive(false);
    }

}
