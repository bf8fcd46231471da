/*
 * Runs one level of play. Start reads the saved volume, rolls a 0–4 number for ads, and takes the
 * car and prize from InstantiateManager. It then chains CheckFinish and GameOver onto a delegate
 * that Update calls each frame while updateControl is true. CheckFinish moves through finish spots
 * until the last one, which calls MissionSuccess. GameOver reacts to isCarHit from CarCollision.
 * Both end the checks by clearing updateControl. Ad callbacks skip the level or double the gold,
 * and Save writes progress to an encoded file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public CarData carData;

    private bool updateControl = true;

    private GameData gameData;
    private Rigidbody carRigidbody;

    [HideInInspector]
    public bool isCarHit;

    private float fxVolume;

    private int levelPrize;
    private int finishCount;
    private int currentFinishIndex;
    private int selectedLevel;

    private bool showOnceGearAnim;
    private bool finishGoNext;
    private bool canShowSkipLevel;

    private delegate void LevelDelegate();
    private LevelDelegate levelDelegate;

    private int randomNumber;   
        
    /// <summary>
    /// Keeps the first instance; any later copy destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {

            instance = this;

        }
        else
        {

            Destroy(gameObject);

        }
    }
    void Start()
    {
        

        finishGoNext = true;
        updateControl = true;
        showOnceGearAnim = true;
        isCarHit = false;
        canShowSkipLevel = true;

        // Reads the same "fx" key that GameSettings writes.
        fxVolume = PlayerPrefs.GetFloat("fx", .5f);
        SoundManager.instance.sfxAudioSource.volume = fxVolume;

        // The int overload excludes its upper bound, so the range is 0–4; ShowInterstitial fires
        // only on 2, a one-in-five chance.
        randomNumber = Random.Range(0, 5);

        selectedLevel = PersistentData.instance.selectedLevel;
        currentFinishIndex = 0;

        carRigidbody = InstantiateManager.instance.carRigidbody;
        levelPrize = InstantiateManager.instance.levelPrize;
        // Mode 0 is the industrial map; any other value uses night city.
        if (GameMode.gameModes == 0)
        {
            InitIndustrial();
        }
        else
        {
            InitNightCity();
        }

        SoundManager.instance.GameMusic();
    }

    /// <summary>
    /// After updateControl is cleared, neither chained check runs again.
    /// </summary>
    void Update()
    {
        if (updateControl)
        {
            if (levelDelegate != null)
            {
                levelDelegate();
            }

        }
    }

    /// <summary>
    /// Runs every frame but acts only once isCarHit is set. The skip-level button is enabled only
    /// when its ad is ready and the level is not a replay.
    /// </summary>
    void GameOver()
    {
        
        if (isCarHit) // Game Over Draw
        {
            GameUI.instance.ShowGameEndMenu(1);
            GameUI.instance.ResetCarInput();
            ShowInterstitial();
                   
            if (Advertisement.IsReady("skiplevel") &&  canShowSkipLevel)
            {
                GameUI.instance.skipLevelButton.interactable = true;
            }
            else
            {
                GameUI.instance.skipLevelButton.interactable = false;
            }

            updateControl = false;
        }
    }
    void MissionSuccess()
    {
        updateControl = false;

        GameUI.instance.ShowGameEndMenu(2);
       
        // 25 is treated as the last level, so no next number is shown.
        if(selectedLevel == 25)
        {
            GameUI.instance.nextLevelText.text = "-";
        }
        else
        {
            GameUI.instance.nextLevelText.text = (selectedLevel + 1).ToString();
        }

        GameUI.instance.earnedGoldText.text = string.Format("{0:n0}", levelPrize);


        // The prize is banked here; a replayed level adds 0.
        PersistentData.instance.playerMoney += levelPrize;

        UnlockLevel();

        if (Advertisement.IsReady("extragold"))
        {
            GameUI.instance.doubleGoldButton.interactable = true;
        }
        else
        {
            GameUI.instance.doubleGoldButton.interactable = false;
        }


        Save();
    }
    /// <summary>
    /// Unlocks only when the level played is the highest unlocked one, so replaying earlier levels
    /// never advances progress.
    /// </summary>
    private void UnlockLevel()
    {
        if (GameMode.gameModes == 0)
        {
            if(selectedLevel == PersistentData.instance.unlockedIndustrial)
            {
                PersistentData.instance.unlockedIndustrial++;
            }
        }
        else
        {            
            if (selectedLevel == PersistentData.instance.unlockedNightCity)
            {
                PersistentData.instance.unlockedNightCity++;
            }
        }
    }
    /// <summary>
    /// Needs both triggers touching and the car nearly stopped (under 0.01 m/s). Example with 3
    /// finishes: finishCount is 2, so gear 2 at indices 0 and 1 moves to the next spot, and at
    /// index 2 it calls MissionSuccess. finishGoNext blocks repeats until WaitForNext ends.
    /// </summary>
    void CheckFinish()
    {
        if (TriggerFront.isColliding && TriggerBack.isColliding)
        {
            if (carRigidbody.velocity.magnitude < .01f)
            {
                if (currentFinishIndex < finishCount && finishGoNext)
                {
                    // The gear hint arrow shows once per stop; leaving the triggers hides it and
                    // allows it again.
                    if (showOnceGearAnim && GameUI.instance.gear != 2)
                    {
                        GameUI.instance.gearAnimArrow.SetActive(true);
                        showOnceGearAnim = false;
                    }   
                            
                    if (GameUI.instance.gear == 2)
                    {
                        finishGoNext = false;
                        currentFinishIndex++;
                        InstantiateManager.instance.GoNextFinish(currentFinishIndex);
                        // Passing true lets GetComponentInChildren find the arrow that
                        // DisableParkArrow switched off.
                        InstantiateManager.instance.finish.GetComponentInChildren<DisableParkArrow>(true).gameObject.SetActive(true);
                        
                        showOnceGearAnim = true;
                        GameUI.instance.ShowTick();
                        StartCoroutine(WaitForNext());
                    }
                    
                }
                else if(currentFinishIndex == finishCount && finishGoNext)
                    {
                        if (showOnceGearAnim)
                        {
                            GameUI.instance.gearAnimArrow.SetActive(true);
                            showOnceGearAnim = false;
                        }

                        if (GameUI.instance.gear == 2)
                        {
                            finishGoNext = false;
                            MissionSuccess();                      
                        }                       
                    }
            }
        }
        else
        {
            if (!showOnceGearAnim)
            {
                GameUI.instance.gearAnimArrow.SetActive(false);
                showOnceGearAnim = true;
            }
        }

        

    }
    /// <summary>
    /// After 1.5 s the next finish can count. The tick is hidden and its x and y scale reset to
    /// zero.
    /// </summary>
    IEnumerator WaitForNext()
    {
        yield return new WaitForSeconds(1.5f);
        finishGoNext = true;
        GameUI.instance.tick.SetActive(false);
        GameUI.instance.tick.transform.localScale = new Vector3(0, 0, 1);
    }
   
    private void InitIndustrial()
    {
        // A level below the unlocked count is a replay, so it pays nothing and cannot be skipped
        // with an ad.
        if(PersistentData.instance.selectedLevel < PersistentData.instance.unlockedIndustrial)
        {
            levelPrize = 0;
            canShowSkipLevel = false;
        }
        else
        {
            levelPrize = InstantiateManager.instance.levelPrize;
        }
        
        // One is subtracted because currentFinishIndex starts at 0 and counts up to the final
        // spot.
        finishCount = InstantiateManager.instance.LevelFinishCount() - 1;
        

        // Without the "tutorial_game" key no checks are attached, so the level can neither finish
        // nor end on a hit.
        if (!PlayerPrefs.HasKey("tutorial_game"))
        {
            levelDelegate = null;
        }
        else
        {
            // The delegate calls in the order added: CheckFinish, then GameOver.
            levelDelegate += CheckFinish;
            levelDelegate += GameOver;
        }
    }
    private void InitNightCity()
    {
        if (PersistentData.instance.selectedLevel < PersistentData.instance.unlockedNightCity)
        {
            levelPrize = 0;
            canShowSkipLevel = false;
        }
        else
        {
            levelPrize = InstantiateManager.instance.levelPrize;
        }       
        finishCount = InstantiateManager.instance.LevelFinishCount() - 1;
        
        levelDelegate += CheckFinish;
        levelDelegate += GameOver;
    }
    private void ShowInterstitial()
    {
        if (randomNumber == 2 && !PersistentData.instance.isRemovedAds)
        {
            Advertisement.Show("gameinterstitial");
        }      
    }
    public void SkipLevel()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("skiplevel", options);       
    }
    public void DoubleGold()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResultDouble;

        Advertisement.Show("extragold", options);
    }
    /// <summary>
    /// Acts only when the ad was watched to the end. If enough tickets are held they are spent;
    /// otherwise it goes straight on. In both branches the level is unlocked, the next level
    /// selected, saved, and the scene reloaded.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {            
            UnlockLevel();
            if (PersistentData.instance.ticket >= InstantiateManager.instance.requiredTicket) // ticket advantage
            {
                PersistentData.instance.ticket -= InstantiateManager.instance.requiredTicket;
                if (PersistentData.instance.selectedLevel < 25)
                {
                    PlayerPrefs.SetInt(Constants.TICKET_AMOUNT, PersistentData.instance.ticket);
                    PersistentData.instance.selectedLevel++;
                    this.Save();
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }

            }
            else
            {
                PersistentData.instance.selectedLevel++;
                this.Save();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }        
    }
    void HandleShowResultDouble(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // MissionSuccess already added the prize once, so adding it again doubles the total,
            // matching the prize × 2 shown.
            PersistentData.instance.playerMoney += levelPrize;
            GameUI.instance.earnedGoldText.text = string.Format("{0:n0}", levelPrize * 2);
            Utils.MoneyTextAnimUp(GameUI.instance.earnedGoldText);
            Save();
        }
    }
    /// <summary>
    /// Turns encoding on with the password from Constants, then writes a GameData snapshot of
    /// PersistentData and the car unlock flags.
    /// </summary>
    public void Save()
    {
        BayatGames.SaveGameFree.SaveGame.Encode = true;
        BayatGames.SaveGameFree.SaveGame.EncodePassword = Constants.ENCODE_PASSWORD;

        string sendedString = string.Empty;

        for (int i = 0; i < carData.carDataSlots.Length; i++)
        {
            if (carData.carDataSlots[i].isCarUnlocked)
            {
                // At step i the string is exactly i long, so Insert(i) appends. Unlocked, locked,
                // unlocked slots give "101".
                sendedString = sendedString.Insert(i, 1.ToString());
            }
            else
            {
                sendedString = sendedString.Insert(i, 0.ToString());
            }
        }

        gameData = new GameData();
        gameData.carStrings = sendedString;
        gameData.playerMoney = PersistentData.instance.playerMoney;
        gameData.unlockedIndustrial = PersistentData.instance.unlockedIndustrial;
        gameData.unlockedNightCity = PersistentData.instance.unlockedNightCity;
        gameData.ownedCarIndex = PersistentData.instance.ownedCarIndex;
        gameData.isRemovedAds = PersistentData.instance.isRemovedAds;
        gameData.isUnlockedNightCity = PersistentData.instance.isUnlockedNightCity;

        BayatGames.SaveGameFree.SaveGame.Save<GameData>(Constants.GAME_DATA_FILE, gameData);
    }
}
