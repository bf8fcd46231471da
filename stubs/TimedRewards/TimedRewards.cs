// Stand-in for the Niobium Studios timed-rewards library, not its code: a countdown from the last
// reward time to the next reward, by the device clock.
using System;
using System.Globalization;
using UnityEngine;

namespace NiobiumStudios
{
    public class TimedRewards : MonoBehaviour
    {
        const string LAST_REWARD_TIME = "TimedRewards.lastRewardTime";

        public DateTime now;
        public TimeSpan timer;
        public float maxTime = 3600f;
        public event Action onCanClaim;
        public event Action<bool, string> onInitialize;

        private DateTime lastRewardTime;
        private bool canClaim;

        void Start()
        {
            now = DateTime.Now;
            lastRewardTime = PlayerPrefs.HasKey(LAST_REWARD_TIME)
                ? DateTime.Parse(PlayerPrefs.GetString(LAST_REWARD_TIME), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : now;
            timer = lastRewardTime.AddSeconds(maxTime) - now;
            onInitialize?.Invoke(false, string.Empty);
        }

        public void TickTime()
        {
            now = now.AddSeconds(Time.unscaledDeltaTime);
            timer = lastRewardTime.AddSeconds(maxTime) - now;
            if (timer.TotalSeconds <= 0 && !canClaim)
            {
                canClaim = true;
                onCanClaim?.Invoke();
            }
        }

        public string GetFormattedTime() => string.Format("{0:D2}:{1:D2}:{2:D2}", (int)timer.TotalHours, timer.Minutes, timer.Seconds);
    }
}
