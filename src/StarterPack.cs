/*
 * Shows a time-limited starter offer button that opens its panel and counts down in whole seconds.
 * The remaining time is saved to PlayerPrefs whenever the object is disabled or the app pauses or
 * resumes, and is read back on each enable, so time only counts down while the offer is active.
 * The offer hides itself when the car in slot 12 is already unlocked or when the countdown ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarterPack : MonoBehaviour
{
    public float maxTime;

    TimeSpan timer;
    private Text timeText;
    private string lastTimeString;
    private string lastTimeStringKey = "starter_pack_time";
    private WaitForSeconds wfs = new WaitForSeconds(1);

    private bool isCarUnlocked;

    void Start()
    {
        var button = GetComponent<Button>();
        button.onClick.AddListener(() =>
        {
            ButtonClick();
        });
    }

    void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {
        PlayerPrefs.SetString(lastTimeStringKey, timer.ToString());
        // Saving before stopping keeps the count where it stopped for the next Init.
        StopAllCoroutines();
    }

    public void ButtonClick()
    {
        Utils.MoveYIn(UIManager.instance.starterPackPanel, 0f);
        SoundManager.instance.PlayButtonSound();
    }
    public void StarterBack()
    {
        Utils.MoveYOut(UIManager.instance.starterPackPanel, -600);
        SoundManager.instance.PlayButtonSound();
    }

    private void Init()
    {
        timeText = GetComponentInChildren<Text>();

        // If Garage is not ready yet, the coroutine fills in isCarUnlocked later and hides the offer
        // then; the check below sees false on this pass.
        if (Garage.instance == null)
        {
            UnityEngine.Debug.Log("starter, garage null");
            StartCoroutine(WaitGarageInstance());
        }
        else
        {
            isCarUnlocked = Garage.instance.carData.carDataSlots[12].isCarUnlocked;
            UnityEngine.Debug.Log("starter, garage is NOT null");
        }

        if (isCarUnlocked)
        {
            gameObject.SetActive(false);
            return;
        }

        if (UnityEngine.PlayerPrefs.HasKey(lastTimeStringKey))
        {
            lastTimeString = UnityEngine.PlayerPrefs.GetString(lastTimeStringKey);
            // The string comes from TimeSpan.ToString, so it parses back to the same value.
            timer = TimeSpan.Parse(this.lastTimeString);
        }
        else
        {
            // A first run starts from the full maxTime seconds.
            timer = TimeSpan.FromSeconds(maxTime);
        }

        if (timer.TotalSeconds > 0)
        {
            StartCoroutine(TickTime());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    private IEnumerator WaitGarageInstance()
    {
        yield return new WaitUntil(() => Garage.instance);

        isCarUnlocked = Garage.instance.carData.carDataSlots[12].isCarUnlocked;
        if (isCarUnlocked)
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator TickTime()
    {
        while (timer.TotalSeconds > 0)
        {
            // A second is taken before the first wait, so a saved 00:00:05 shows 00:00:04 at once.
            timer = timer.Subtract(TimeSpan.FromSeconds(1));

            UpdateText();

            yield return wfs;
        }
    }

    private void UpdateText()
    {
        if (timer.TotalSeconds < .5f)
        {
            // Hiding runs OnDisable, which saves this near-zero time, so later enables hide the
            // offer again at once.
            gameObject.SetActive(false);
        }
        else if (timer.TotalSeconds < 60)
        {
            // Under a minute the time turns red.
            timeText.color = new Color32(255, 0, 0, 255);
        }

        timeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timer.Hours, timer.Minutes, timer.Seconds);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        PlayerPrefs.SetString(lastTimeStringKey, timer.ToString());
        UnityEngine.Debug.Log("starter, on app quit: " + timer);
    }
}
