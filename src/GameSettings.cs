/*
 * Drives the settings screen. Start loads the saved volumes and the control, graphics and language
 * indices into the sliders and labels. Each button advances its index with wraparound and plays a
 * click. The Select methods apply the choice, write the localized label and save the index.
 * Changing the language also refreshes the other two labels in the new language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour
{
    public Slider musicSlider, fxSlider;
    /// <summary>
    /// configTexts needs at least two entries: index 0 for the control label, 1 for the graphics
    /// label.
    /// </summary>
    [Tooltip("0:Control, 1:Graphic Quality")]
    public Text[] configTexts;
    public Sprite[] languageFlags;
    public Image languageFlag;

    private int controlIndex, graphicIndex, languageIndex;
    private float fxVolume ,musicVolume;
    void Start()
    {
        musicVolume = PlayerPrefs.GetFloat("music", .5f);
        fxVolume = PlayerPrefs.GetFloat("fx", .5f);
        musicSlider.value = musicVolume;
        fxSlider.value = fxVolume;

        controlIndex = PlayerPrefs.GetInt("control", 0);
        // Graphics defaults to index 2, the highest of the three options.
        graphicIndex = PlayerPrefs.GetInt("graphic", 2);
        languageIndex = PlayerPrefs.GetInt("language", 0);
       
        // The first two label writes run before the language is set; SelectLanguage calls them
        // again afterwards.
        SelectControl();
        SelectGraphic();
        SelectLanguage();

    }
    public void MusicSound()
    {
        musicVolume = musicSlider.value;
        SoundManager.instance.musicSource.volume = musicVolume;
        // Saved under "music"; the fx value is saved under "fx", which GameManager reads at level
        // start.
        PlayerPrefs.SetFloat("music", musicVolume);
    }
    public void FxSound()
    {
        fxVolume = fxSlider.value;
        SoundManager.instance.sfxAudioSource.volume = fxVolume;
        PlayerPrefs.SetFloat("fx", fxVolume);
        // Resets the global listener volume to 1, so the sliders alone set the loudness.
        AudioListener.volume = 1;
    }
    public void Control()
    {  
        controlIndex++;
        // Cycles 0, 1, 2, 0; the labels are "arrow", "steering" and "tilt".
        if(controlIndex > 2)
        {
           controlIndex = 0;
        }
        SelectControl();
        SoundManager.instance.PlayButtonSound();
    }
    public void Language()
    {
        languageIndex++;
        // Six languages, 0–5, so languageFlags needs six sprites in the same order as the cases
        // below.
        if(languageIndex > 5)
        {
            languageIndex = 0;
        }
        SelectLanguage();
        SoundManager.instance.PlayButtonSound();
    }
    public void GraphicQuality()
    {
        graphicIndex++;        
        if(graphicIndex > 2)
        {
            graphicIndex = 0;
           
        }
        SelectGraphic();
        SoundManager.instance.PlayButtonSound();

    }
    void SelectControl()
    {
       switch (controlIndex)
        {
            case 0:
                configTexts[0].text = LocalizationService.Instance.GetTextByKey("arrow");
                break;

            case 1:
                configTexts[0].text = LocalizationService.Instance.GetTextByKey("steering");
                break;

            case 2:
                configTexts[0].text = LocalizationService.Instance.GetTextByKey("tilt");
                break;
        }

       PlayerPrefs.SetInt("control", controlIndex);
    }
    /// <summary>
    /// Maps option 0, 1, 2 to quality levels 3, 4, 5; the default 2 selects level 5.
    /// </summary>
    void SelectGraphic()
    {
        switch (graphicIndex)
        {
            case 0:
                QualitySettings.SetQualityLevel(3);               
                configTexts[1].text = LocalizationService.Instance.GetTextByKey("low");
                break;

            case 1:
                QualitySettings.SetQualityLevel(4);                
                configTexts[1].text = LocalizationService.Instance.GetTextByKey("mid");
                break;

            case 2:
                QualitySettings.SetQualityLevel(5);
                configTexts[1].text = LocalizationService.Instance.GetTextByKey("high");
                break;
        }
        PlayerPrefs.SetInt("graphic", graphicIndex);
    }
    void SelectLanguage()
    {
        switch (languageIndex)
        {
            case 0:
                languageFlag.sprite = languageFlags[0];
                LocalizationService.Instance.Localization = "English";
                break;

            case 1:
                languageFlag.sprite = languageFlags[1];
                LocalizationService.Instance.Localization = "Turkish";
                break;

            case 2:
                languageFlag.sprite = languageFlags[2];
                LocalizationService.Instance.Localization = "Spanish";
                break;

            case 3:
                languageFlag.sprite = languageFlags[3];
                LocalizationService.Instance.Localization = "German";
                break;

            case 4:
                languageFlag.sprite = languageFlags[4];
                LocalizationService.Instance.Localization = "Italian";
                break;

            case 5:
                languageFlag.sprite = languageFlags[5];
                LocalizationService.Instance.Localization = "French";
                break;
        }
        // Re-running the other two selectors rewrites their labels in the newly chosen language
        // and saves their indices again.
        PlayerPrefs.SetInt("language", languageIndex);
        SelectControl();
        SelectGraphic();
    }
}
