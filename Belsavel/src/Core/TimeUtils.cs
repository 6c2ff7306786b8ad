/*
 * Static time helpers. They cover Unix-second timestamps, a skew-corrected clock, a counter that
 * grows by fixed periods from a stored checkpoint, and formatters that turn a second count into
 * text. CalculateNewCheckpoint uses TimePeriodsBetweenTimes to count whole periods since the
 * checkpoint and adds increment per period up to maxValue. It moves the checkpoint forward only by
 * whole periods, so partial progress carries into the next call. A maxValue of zero means no cap
 * everywhere it is checked.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Belsavel.Core
{
    public class TimeUtils
    {
        // Difference between Device Time and UTC Server Time in seconds
        public static float timeSkew = 0f;

        private static DateTime _epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        
        public static long UnixTime { get { return GetUnixTimeFromDate(DateTime.UtcNow); } }
        /// <summary>
        /// Today's local midnight shifted by the local UTC offset; e.g. with a +2 h offset this is
        /// 22:00 UTC of the previous day, as Unix seconds.
        /// </summary>
        public static long LocalPreviousMidnightTime {
            get
            {
                return GetUnixTimeFromDate(DateTime.Today - TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Today));
            }
        }

        /// <summary>
        /// DateTime subtraction ignores DateTimeKind, so a local date is treated as if it were UTC;
        /// the result is truncated toward zero to whole seconds.
        /// </summary>
        public static Int64 GetUnixTimeFromDate(DateTime date) { return (Int64)(date - _epochStart).TotalSeconds; }

        /// <summary>
        /// A value paired with the Unix second from which its next partial period is counted.
        /// </summary>
        public struct Checkpoint
        {
            public int checkpointTime;
            public int value;
        }

        /// <summary>
        /// Example: checkpoint at 1000 with value 2, period 60, increment 1, max 5, now 1150; 150 s
        /// is 2 periods with 30 s over, so the value becomes 4.
        /// </summary>
        public static Checkpoint CalculateNewCheckpoint(Checkpoint lastCheckpoint, int timePeriod, int increment, int maxValue, int now)
        {
            Checkpoint newCheckpoint = new Checkpoint();

            // early out: at maximum
            if ((maxValue != 0) && (lastCheckpoint.value == maxValue))
            {
                // Already at the cap, so elapsed time is discarded by stamping now; a later call
                // made below the cap counts periods from this moment.
                newCheckpoint.value = maxValue;
                newCheckpoint.checkpointTime = now; // everything is fine! just change the checkpoint time
                return newCheckpoint;
            }
            
            // early out: value has not changed
            if ((lastCheckpoint.checkpointTime == 0) || (timePeriod == 0) || (now <= lastCheckpoint.checkpointTime))
            {
                // A checkpoint time of zero, a zero period, or a clock at or before the checkpoint
                // earns nothing; the value is only capped and the time restamped to now.
                newCheckpoint.value = (maxValue == 0) ? lastCheckpoint.value : Mathf.Min(lastCheckpoint.value, maxValue);
                newCheckpoint.checkpointTime = now;
                return newCheckpoint;
            }

            // determine value and checkpoint time
            DivisionResult div = TimePeriodsBetweenTimes(now, lastCheckpoint.checkpointTime, timePeriod);

            newCheckpoint.value = lastCheckpoint.value + (div.quotient * increment);

            // enforce maximum value - note that maximum check must be done after division determined above
            newCheckpoint.value = (maxValue == 0) ? newCheckpoint.value : Mathf.Min(newCheckpoint.value, maxValue);

            // check if this value is maxed and adjust checkpoint time
            if ((timePeriod > 0) && (maxValue != 0) && (newCheckpoint.value == maxValue))
            {
                // Reaching the cap drops the leftover time, as in the first early exit.
                newCheckpoint.checkpointTime = now; // we reached the max! just change the checkpoint time
            }
            else
            {
                // Backdating by the remainder keeps partial progress; in the example above, 1150 -
                // 30 gives a new checkpoint of 1120.
                newCheckpoint.checkpointTime = now - div.remainder;
            }

            return newCheckpoint;
        }

        public struct DivisionResult
        {
            public int quotient;
            public int remainder;
        }

        /// <summary>
        /// C# integer division truncates, so a negative difference gives a negative quotient and
        /// remainder, and a zero period throws DivideByZeroException; CalculateNewCheckpoint checks
        /// for both before calling.
        /// </summary>
        public static DivisionResult TimePeriodsBetweenTimes(int time1, int time2, int timePeriod)
        {
            DivisionResult result = new DivisionResult();
            int diff = time1 - time2;

            result.quotient = diff / timePeriod;
            result.remainder = diff % timePeriod;

            return result;
        }

        /// <summary>
        /// MM:SS with manual zero padding; 125 gives 02:05, and minutes are not folded into hours,
        /// so 3725 gives 62:05.
        /// </summary>
        public static string TimerFromSeconds(int seconds)
        {
            int minutes = seconds / 60;
            seconds = (seconds % 60);

            return string.Format(
                "{0}{1}:{2}{3}",
                minutes >= 10 ? string.Empty : "0",
                minutes,
                seconds >= 10 ? string.Empty : "0",
                seconds);
        }

        /// <summary>
        /// Device UTC seconds plus the rounded skew; with timeSkew 2.6 and device time 1000 this
        /// returns 1003.
        /// </summary>
        public static long Now { get { return Mathf.RoundToInt(timeSkew) + UnixTime; } }

        /// <summary>
        /// Always emits HH:MM:SS with two-digit padding, e.g. 3725 gives 01:02:05; hours above 99
        /// simply take more digits.
        /// </summary>
        public static string FormatInHMS(int remainingSeconds)
        {
            string timeString = string.Empty;

            int hours = remainingSeconds / 3600;
            string hourStr = hours.ToString("00");
            if (!string.IsNullOrEmpty(hourStr))
                timeString += hourStr + ":";

            remainingSeconds %= 3600;
            string minutesStr = (remainingSeconds / 60).ToString("00");
            if (!string.IsNullOrEmpty(minutesStr))
                timeString += minutesStr + ":";

            remainingSeconds %= 60;
            string secondsStr = remainingSeconds.ToString("00");
            if (!string.IsNullOrEmpty(secondsStr))
                timeString += secondsStr;

            return timeString;
        }

        /// <summary>
        /// 3725 gives "1h 2m ", 45 gives "45s ", and 0 gives an empty string; each part keeps a
        /// trailing space.
        /// </summary>
        public static string FormatInShortHMS(int remainingSeconds)
        {
            // only apply required time units

            string timeString = string.Empty;
            
            int hours = remainingSeconds / 3600;
            if (hours != 0)
                timeString += string.Format("{0}h ", hours);
            
            remainingSeconds %= 3600;
            int minutes = remainingSeconds / 60;
            if (minutes != 0 || hours != 0)
                timeString += string.Format("{0}m ", minutes);

            remainingSeconds %= 60;
            int seconds = remainingSeconds;
            if (seconds != 0 && hours == 0) // we don't need seconds if we have hour information
                timeString += string.Format("{0}s ", seconds);

            return timeString;
        }

        /// <summary>
        /// Only nonzero units, with no separators: 3605 gives "1h5s" and 0 gives an empty string.
        /// </summary>
        public static string FormatShortTimeString(int remainingSeconds)
        {
            string timeString = string.Empty;
            int exactHours = remainingSeconds / 3600;
            string hourStr;
            if (exactHours > 0)
            {
                hourStr = exactHours.ToString();
                if (!string.IsNullOrEmpty(hourStr))
                {
                    timeString += hourStr + "h";
                }
            }

            remainingSeconds %= 3600;

            int exactMinutes = remainingSeconds / 60;
            if (exactMinutes > 0)
            {
                string minutesStr = exactMinutes.ToString();
                if (!string.IsNullOrEmpty(minutesStr))
                    timeString += minutesStr + "m";
            }

            remainingSeconds %= 60;
            int exactSeconds = remainingSeconds;
            if (exactSeconds > 0)
            {
                string secondsStr = exactSeconds.ToString();
                if (!string.IsNullOrEmpty(secondsStr))
                    timeString += secondsStr + "s";
            }

            return timeString;
        }

        /// <summary>
        /// Nonzero units as singular or plural words joined by commas; 3661 gives "1 hour, 1
        /// minute, 1 second". The TimeSpan's day part is not printed, so 90000 s shows "1 hour".
        /// </summary>
        public static string FormatLongTimeString(int remainingSeconds)
        {
            System.TimeSpan time = new TimeSpan(0, 0, remainingSeconds);
            StringBuilder str = new StringBuilder();

            bool hasFields = false;

            if (time.Hours == 1)
            {
                hasFields = true;
                str.AppendFormat("{0} hour", time.Hours);
            }
            else if (time.Hours > 1)
            {
                hasFields = true;
                str.AppendFormat("{0} hours", time.Hours);
            }

            if (time.Minutes == 1)
            {
                if (hasFields)
                {
                    str.AppendFormat(", ", time.Minutes);
                }

                hasFields = true;

                str.AppendFormat("{0} minute", time.Minutes);
            }
            else if (time.Minutes > 1)
            {
                if (hasFields)
                {
                    str.AppendFormat(", ", time.Minutes);
                }

                hasFields = true;

                str.AppendFormat("{0} minutes", time.Minutes);
            }

            if (time.Seconds == 1)
            {
                if (hasFields)
                {
                    str.AppendFormat(", ", time.Minutes);
                }

                str.AppendFormat("{0} second", time.Seconds);
            }
            else if (time.Seconds > 1)
            {
                if (hasFields)
                {
                    str.AppendFormat(", ", time.Minutes);
                }

                str.AppendFormat("{0} seconds", time.Seconds);
            }

            return str.ToString();
        }
    }
}
