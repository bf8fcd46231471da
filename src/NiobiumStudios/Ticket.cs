/*
 * Manages ride tickets and a 24-hour "limitless" pass on top of the TimedRewards component on the
 * same object. Tickets are bought with Garage money. The pass is stored in PlayerPrefs as a flag
 * plus a round-trip start time. After TimedRewards initializes without error, TickTime runs every
 * frame: with the flag at 1 it counts the pass down, otherwise it ticks TimedRewards and shows
 * that countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NiobiumStudios
{
    [RequireComponent(typeof(TimedRewards))]
    public class Ticket : MonoBehaviour
    {
        public GameObject unlimitedTicketObj;

        private TimedRewards timedRewards;
        private string lastUnlimited;
        private DateTime lastUnlimitedTime;
        /// <summary>
        /// Pass length in seconds; every pass countdown restarts from this value.
        /// </summary>
        private float maxTime = 86400; // 24 hour
        private TimeSpan timer;

        /// <summary>
        /// Round-trip date format, so the stored string parses back exactly with ParseExact below.
        /// </summary>
        private const string FMT = "O";

        void Awake()
        {
            timedRewards = GetComponent<TimedRewards>();
        }

        private void Start()
        {
            // Full pass length as a default, so TickTime has a value even when no pass is
            // restored.
            timer = TimeSpan.FromSeconds(maxTime);

            // No flag was ever written, so there is no pass to restore.
            if (!PlayerPrefs.HasKey(Constants.IS_UNLIMITED))
            {
                UnityEngine.Debug.Log("not have key, returning...");
                return;
            }

            StartCoroutine(InitLimitless());
            UnityEngine.Debug.Log("limitless start: " + PlayerPrefs.GetInt(Constants.IS_UNLIMITED));
        }

        private IEnumerator InitLimitless()
        {
            // A default DateTime has year 1, so this waits until TimedRewards has filled in the
            // current time.
            yield return new WaitUntil(() => timedRewards.now.Year != 1);

            if (PlayerPrefs.GetInt(Constants.IS_UNLIMITED) == 1)
            {
                lastUnlimited = PlayerPrefs.GetString(Constants.UNLIMITED_TIME_KEY);

                lastUnlimitedTime = DateTime.ParseExact(lastUnlimited, FMT, CultureInfo.InvariantCulture);
                // Remaining time is start minus now plus 24 hours: a pass bought six hours ago
                // gives -6h + 24h = 18h.
                timer = (lastUnlimitedTime - timedRewards.now).Add(TimeSpan.FromSeconds(maxTime));

                UnityEngine.Debug.Log("l unlimited: " + lastUnlimitedTime + " now: " + timedRewards.now);
                UIManager.instance.nextTicketText.text = timer.ToString();
                UIManager.instance.ticketText.text = ("limitless");

                UnityEngine.Debug.Log("start of limitless, timer: " + timer);
            }
        }

        void OnEnable()
        {
            timedRewards.onCanClaim += OnCanClaim;
            timedRewards.onInitialize += OnInitialize;
        }
        void OnDisable()
        {
            if (timedRewards != null)
            {
                timedRewards.onCanClaim -= OnCanClaim;
                timedRewards.onInitialize -= OnInitialize;
            }
        }
        public void TakeTicket()
        {
            // A ticket costs 2000 and the count is capped at 24; nothing is bought while the pass
            // is active.
            if (Garage.instance.PlayerTicket < 24 && PlayerPrefs.GetInt(Constants.IS_UNLIMITED) != 1 && Garage.instance.PlayerMoney >= 2000)
            {
                Garage.instance.PlayerTicket++;
                Garage.instance.PlayerMoney -= 2000;

                UnityEngine.Debug.Log("bought a ticket: " + Garage.instance.PlayerTicket);
            }

            // Checked even when nothing was bought, so a full stack of 24 disables the buy button.
            if (Garage.instance.PlayerTicket > 23)
            {
                UIManager.instance.takeTicketButton.interactable = false;
            }
            SoundManager.instance.PlayButtonSound();
        }

        public void PurchaseUnlimited()
        {
            // Restarts the countdown and stores now as the start; TickTime reads the flag every
            // frame, so a running loop switches to the pass on its next frame.
            timer = TimeSpan.FromSeconds(maxTime);
            PlayerPrefs.SetInt(Constants.IS_UNLIMITED, 1);
            PlayerPrefs.SetString(Constants.UNLIMITED_TIME_KEY, timedRewards.now.ToString(FMT));

            UnityEngine.Debug.Log("bought limitless ticket now: " + PlayerPrefs.GetString(Constants.UNLIMITED_TIME_KEY));
        }

        public void TakeUnlimitedTicket()
        {
            if (PlayerPrefs.GetInt(Constants.IS_UNLIMITED) != 1)
            {
                unlimitedTicketObj.SetActive(true);
            }

            SoundManager.instance.PlayButtonSound();
        }

        public void TakeUnlimitedTicketBack()
        {
            unlimitedTicketObj.SetActive(false);

            SoundManager.instance.PlayButtonSound();
        }

        public void BuyTicketBack()
        {
            Utils.MoveYOut(UIManager.instance.ticketPanel, -575);
            SoundManager.instance.PlayButtonSound();
        }

        private void UpdateTextInfo()
        {
            // The text is left as it is once the reward timer has run out or tickets are full.
            if (timedRewards.timer.TotalSeconds > 0 && Garage.instance.PlayerTicket < 24)
            {
                UIManager.instance.nextTicketText.text = timedRewards.GetFormattedTime();
            }
        }

        private void OnCanClaim()
        {
        }

        private void OnInitialize(bool error, string errorMessage)
        {
            if (!error)
            {
                StartCoroutine(TickTime());
            }
        }

        private IEnumerator TickTime()
        {
            while (true)
            {
                if (PlayerPrefs.HasKey(Constants.IS_UNLIMITED) && PlayerPrefs.GetInt(Constants.IS_UNLIMITED) == 1)
                {
                    // Unscaled time, so the pass keeps counting when Time.timeScale changes.
                    timer = timer.Subtract(TimeSpan.FromSeconds(Time.unscaledDeltaTime));

                    UIManager.instance.nextTicketText.text = FormattedTime();
                    UIManager.instance.ticketText.text = ("limitless");

                    // On expiry the flag is cleared and the end time stored; with no yield here
                    // the loop runs again at once and takes the normal branch in this same frame.
                    if (timer.TotalSeconds <= 0)
                    {
                        UnityEngine.Debug.Log("limitless zero 0");
                        PlayerPrefs.SetInt(Constants.IS_UNLIMITED, 0);
                        PlayerPrefs.SetString(Constants.UNLIMITED_TIME_KEY, timedRewards.now.ToString(FMT));
                    }
                    else
                        yield return null;
                }
                else
                {
                    // TimedRewards is ticked only here, so it stands still while a pass runs.
                    timedRewards.TickTime();
                    UpdateTextInfo();
                    yield return null;
                }
            }
        }

        private string FormattedTime()
        {
            // Days appear only when a full day remains: a fresh 86400-second pass shows
            // "limitless: 01 days 00:00:00", one second later "limitless: 23:59:59".
            return timer.Days > 0 ? string.Format("limitless: {0:D2} days {1:D2}:{2:D2}:{3:D2}",
                timer.Days, timer.Hours, timer.Minutes, timer.Seconds) : string.Format(
                "limitless: {0:D2}:{1:D2}:{2:D2}", timer.Hours, timer.Minutes, timer.Seconds);
        }
    }
}
