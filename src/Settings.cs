/*
 * Loads, cycles and saves the audio volumes and the control, graphics and language choices in
 * PlayerPrefs, and writes each choice into UIManager's labels and flag. Each cycle button steps an
 * index with wraparound and calls its Select method, which applies the choice and saves the index.
 * Labels are looked up in the current language, so SelectLanguage re-runs the other two Select
 * methods to fetch their text again.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

    public Enums.Controls controls;
    public Enums.Graphics graphics;
    public Enums.Languages languages;

    private int controlIndex;
    private int graphicIndex;
    private int languageIndex;

    private float fxVolume;
    private float musicVolume;

    void Start()
    {
        // Both volumes default to 0.5 until a slider has been saved once.
        musicVolume = PlayerPrefs.GetFloat("music", .5f);
        fxVolume = PlayerPrefs.GetFloat("fx", .5f);

        AudioListener.volume = 1;
        SoundManager.instance.MenuMusic();
        UIManager.instance.musicSlider.value = musicVolume;
        UIManager.instance.fxSlider.value = fxVolume;

        // Runs before the "language" read below, so a first launch picks up the system-language
        // choice.
        SetDeafultLanguage();
        
        controlIndex = PlayerPrefs.GetInt("control", 0);
        // Graphics default to index 2, the highest of the three levels.
        graphicIndex = PlayerPrefs.GetInt("graphic", 2);
        languageIndex = PlayerPrefs.GetInt("language", 0);

        // Control and graphics labels are set here and then again by SelectLanguage, which ends by
        // re-running both.
        SelectControl();
        SelectGraphic();
        SelectLanguage();
    }

    private void SetDeafultLanguage()
    {
        // The "defaultLanguage" marker makes this run once; after that the player's saved choice
        // is left alone.
        if(!PlayerPrefs.HasKey("defaultLanguage"))
        {
            // These numbers are SelectLanguage's indices: French 5, Turkish 1, Italian 4, Spanish
            // 2, German 3, any other language English 0.
            if(Application.systemLanguage == SystemLanguage.French)
            {
                PlayerPrefs.SetInt("language", 5);
            }
            else if(Application.systemLanguage == SystemLanguage.Turkish)
            {
                PlayerPrefs.SetInt("language", 1);
            }
            else if(Application.systemLanguage == SystemLanguage.Italian)
            {
                PlayerPrefs.SetInt("language", 4);
            }
            else if(Application.systemLanguage == SystemLanguage.Spanish)
            {
                PlayerPrefs.SetInt("language", 2);
            }
            else if(Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetInt("language", 3);
            }
            else
            {
                PlayerPrefs.SetInt("language", 0);
            }
            PlayerPrefs.SetInt("defaultLanguage", 1);
        }
    }

    public void MusicSound()
    {
        // Applies the slider at once to the music source and saves it for the next Start.
        musicVolume = UIManager.instance.musicSlider.value;
        SoundManager.instance.musicSource.volume = musicVolume;
        PlayerPrefs.SetFloat("music", musicVolume);
    }

    public void FxSound()
    {
        fxVolume = UIManager.instance.fxSlider.value;
        SoundManager.instance.sfxAudioSource.volume = fxVolume;
        PlayerPrefs.SetFloat("fx", fxVolume);
    }

    public void Control()
    {
        // Cycles 0, 1, 2, 0; graphics wrap the same way, while language wraps after 5.
        controlIndex++;

        if (controlIndex > 2)
        {
            controlIndex = 0;
        }
        SelectControl();
        SoundManager.instance.PlayButtonSound();
    }

    public void Language()
    {
        languageIndex++;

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

    private void SelectControl()
    {
        switch (controlIndex)
        {
            case 0:
                controls = Enums.Controls.Arrow;
                UIManager.instance.configTexts[0].text = LocalizationService.Instance.GetTextByKey("arrow");
                break;
            case 1:
                controls = Enums.Controls.Steering;
                UIManager.instance.configTexts[0].text = LocalizationService.Instance.GetTextByKey("steering");
                break;
            case 2:
                controls = Enums.Controls.Tilt;
                UIManager.instance.configTexts[0].text = LocalizationService.Instance.GetTextByKey("tilt");
                break;
        }
        // Saved even when the index matched no case, in which case the enum and label keep their
        // previous values.
        PlayerPrefs.SetInt("control", controlIndex);
    }

    private void SelectGraphic()
    {
        switch (graphicIndex)
        {
            case 0:
                graphics = Enums.Graphics.Low;
                // Indices 0 to 2 map to quality levels 3 to 5 in the project's quality list.
                QualitySettings.SetQualityLevel(3);
                UIManager.instance.configTexts[1].text = LocalizationService.Instance.GetTextByKey("low");
                break;
            case 1:
                graphics = Enums.Graphics.Mid;
                QualitySettings.SetQualityLevel(4);
                UIManager.instance.configTexts[1].text = LocalizationService.Instance.GetTextByKey("mid");
                break;
            case 2:
                graphics = Enums.Graphics.High;
                QualitySettings.SetQualityLevel(5);
                UIManager.instance.configTexts[1].text = LocalizationService.Instance.GetTextByKey("high");
                break;
        }
        PlayerPrefs.SetInt("graphic", graphicIndex);
    }

    private void SelectLanguage()
    {
        switch (languageIndex)
        {
            case 0:
                languages = Enums.Languages.English;
                // The flag sprites use the same index as the language, so the array needs at least
                // six entries.
                UIManager.instance.languageFlag.sprite = UIManager.instance.languageFlags[0];
                LocalizationService.Instance.Localization = "English";
                break;
            case 1:
                languages = Enums.Languages.Turkish;
                UIManager.instance.languageFlag.sprite = UIManager.instance.languageFlags[1];
                LocalizationService.Instance.Localization = "Turkish";
                break;
            case 2:
                languages = Enums.Languages.Spanish;
                UIManager.instance.languageFlag.sprite = UIManager.instance.languageFlags[2];
                LocalizationService.Instance.Localization = "Spanish";
                break;
            case 3:
                languages = Enums.Languages.German;
                UIManager.instance.languageFlag.sprite = UIManager.instance.languageFlags[3];
                LocalizationService.Instance.Localization = "German";
                break;
            case 4:
                languages = Enums.Languages.Italian;
                UIManager.instance.languageFlag.sprite = UIManager.instance.languageFlags[4];
                LocalizationService.Instance.Localization = "Italian";
                break;
            case 5:
                languages = Enums.Languages.French;
                UIManager.instance.languageFlag.sprite = UIManager.instance.languageFlags[5];
                LocalizationService.Instance.Localization = "French";
                break;
        }
        // Re-running the other Select methods rewrites their labels in the newly chosen language.
        PlayerPrefs.SetInt("language", languageIndex);
        SelectControl();
        SelectGraphic();
    }
}
