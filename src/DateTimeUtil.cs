/*
 * Converts between the game's clock and strings or epoch numbers. A shared millisecond offset, set
 * through SetTimeDifference, is added to the device clock by getNow, and every "now" method
 * (GetNowLong, GetNowInt, the getNow* strings and getResidueTime) reads through getNow, so they
 * all shift together. Epoch values are measured against time1970, the Unix epoch as a local time,
 * so subtracting it from a local DateTime gives time since the epoch. The ...ByLong methods take
 * milliseconds, while the ...ByInt and show* methods take seconds. The rest turn a count of
 * seconds into Chinese or colon-separated durations.
 */
using UnityEngine;
using System;
/// <summary>
/// 时间格式化类
/// </summary>
public class DateTimeUtil
{
    
    /// <summary>
    /// Milliseconds added to DateTime.Now by getNow; zero leaves the device clock unchanged.
    /// </summary>
    private static long _timeDifference = 0;
    public static long timeDifference {
        get
        {
            return _timeDifference;
        }
        set
        {
            _timeDifference = value;
        }
    }

    private static long _trueTimeDifference = 0;
    public static long trueTimeDifference
    {
        get
        {
            return _trueTimeDifference;
        }
        set
        {
            _trueTimeDifference = value;
        }
    }


    /// <summary>
    /// Takes seconds and stores milliseconds: an argument of 30 makes getNow run 30000 ms ahead of
    /// DateTime.Now.
    /// </summary>
    public static void SetTimeDifference(int _time)
    {
        timeDifference = _time * 1000;
    }

    /// <summary>
    /// TimeZone.ToLocalTime treats this unspecified-kind value as UTC, so this is the epoch as a
    /// local time. It is computed once, when the class is first used, and keeps the zone offset in
    /// force at that moment.
    /// </summary>
    public static DateTime time1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));

    public static DateTime getNow()
    {
        return DateTime.Now.AddMilliseconds(timeDifference);
    }
    /// <summary>
    /// Unlike the other converters, this takes milliseconds and returns a UTC-kind DateTime without
    /// converting it to local time.
    /// </summary>
    public static DateTime FromUnixTime(long unixTime)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(unixTime);
    }

    public static long GetNowLong()
    {
        return GetUnixTime(getNow());
    }

    /// <summary>
    /// Expects a local DateTime. Subtracting the local epoch cancels the zone offset, so
    /// GetUnixTime(getNow()) gives epoch milliseconds plus timeDifference, rounded to the nearest
    /// millisecond by Convert.ToInt64.
    /// </summary>
    public static long  GetUnixTime(DateTime date)
    {
        return Convert.ToInt64((date - time1970).TotalMilliseconds);
    }

    public static int GetNowInt()
    {
        TimeSpan _timeSpan = getNow() - time1970;
        int _timeStamp = (int)_timeSpan.TotalSeconds;
        return _timeStamp;
    }
    /// <summary>
    /// 取年月日
    /// </summary>
    /// <returns></returns>
    public static string getNowDate() {
        return getNow().ToString("yyyy-MM-dd");
    }

    internal static string getNowTime()
    {
        return getNow().ToString("HH:mm:ss");
    }

    internal static string getNowDateTime()
    {
        return getNow().ToString("yyyy-MM-dd HH:mm:ss");
    }
    /// <summary>
    /// 通过long类型返回数据格式
    /// </summary>
    /// <returns></returns>
    internal static string getDateTimeByLong(long time)
    {
        System.DateTime Jan1st1970 = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970,1,1,0,0,0));
        // Appending four zeros multiplies by 10000, which turns milliseconds into 100-nanosecond
        // ticks: 1500 becomes 15000000 ticks, or 1.5 seconds. A negative value still parses,
        // because "-5" plus "0000" gives -50000.
        long lTime = long.Parse(time + "0000");
        TimeSpan toNow = new TimeSpan(lTime);
        return Jan1st1970.Add(toNow).ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// 通过long类型返回时间格式
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    internal static string getTimeByLong(long time)
    {
        System.DateTime Jan1st1970 = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        long lTime = long.Parse(time + "0000");
        TimeSpan toNow = new TimeSpan(lTime);
        return Jan1st1970.Add(toNow).ToString("HH:mm:ss");
    }

    public static string getTimeByInt(int time)
    {
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(time).ToString("HH:mm:ss");
    }

    public static string getDateTimeByInt(int time)
    {
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(time).ToString("yyyy-MM-dd HH:mm:ss");
    }

    public static string getResidueTime(string _time)
    {
        DateTime now = getNow();
        // _time is a time of day such as "18:30:00". It is appended to today's date from getNow,
        // so the target is always today.
        DateTime par =  DateTime.Parse(now.ToString("yyyy-MM-dd ") + _time);
        TimeSpan tm = par - now;
        // Uses the Hours, Minutes and Seconds components rather than totals, so only the two
        // largest nonzero units show. With now at 17:00:10 and a target of 18:30:00, 1:29:50 is
        // left and the result is "1小时29分". A target already past gives negative components and
        // falls through to "0".
        if (tm.Hours > 0)
            return tm.Hours + "小时" + tm.Minutes + "分";
        else if (tm.Minutes > 0)
            return tm.Minutes + "分" + tm.Seconds + "秒";
        else if (tm.Seconds > 0)
            return tm.Seconds + "秒";
        else
            return "0";
        
    }
    /// <summary>
    /// 返回当前小时
    /// </summary>
    /// <param name="time"></param>
    public static string showTimeHour(int time)
    {
        // "t" is the current culture's short time pattern, so the layout follows the device
        // culture.
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(time).ToString("t");
    }
    /// <summary>
    /// 返回当前日期
    /// </summary>
    /// <param name="time"></param>
    public static string showTimeDate(int time)
    {
        DateTime date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime now = date.AddSeconds(time);
        // Splits the culture's short date on '/' and takes the first two fields as month and day.
        // This matches patterns such as M/d/yyyy; a pattern with no '/' leaves one field, and
        // dataStr[1] then throws.
        string timeStr = now.ToString("d");
        string[] dataStr = timeStr.Split('/');
        return dataStr[0] + "月" + dataStr[1] + "日";
    }
    /// <summary>
    /// 返回当前第几周
    /// </summary>
    /// <param name="time"></param>
    public static string showTimeWeek(int time)
    {
        TimeZone Tz = TimeZone.CurrentTimeZone;
        DateTime week = Tz.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(time);
        switch (week.DayOfWeek)
        {
            case DayOfWeek.Sunday:
                return "星期日";
            case DayOfWeek.Monday:
                return "星期一";
            case DayOfWeek.Tuesday:
                return "星期二";
            case DayOfWeek.Wednesday:
                return "星期三";
            case DayOfWeek.Thursday:
                return "星期四";
            case DayOfWeek.Friday:
                return "星期五";
            case DayOfWeek.Saturday:
                return "星期六";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 秒转时分秒
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    public static string showHourMinuteSecondString(int _time)
    {
        // Non-positive input gives the two-digit-hour form "00:00:00", while positive counts under
        // an hour use a single leading 0, as in "0:01:05".
        if (_time <= 0)
        {
            return "00:00:00";
        }

        long tempTime = _time;

        // Seconds cascade into minutes, hours and days, and each unit carries only once it reaches
        // its limit. Tracing 90061: seconds 1 and minutes 1501, then hours 25 and minutes 1, then
        // days 1 and hours 1.
        int secondTotal = (int)tempTime % 60;
        int minuteTotal = 0;
        if (tempTime >= 60)
        {
            minuteTotal = (int)tempTime / 60;
        }

        int hourTotal = 0;
        if (minuteTotal >= 60)
        {
            hourTotal = minuteTotal / 60;

            minuteTotal = minuteTotal % 60;
        }
        int dayTotal = 0;
        if (hourTotal >= 24)
        {
            dayTotal = hourTotal / 24;

            hourTotal = hourTotal % 24;
        }
        // A day or more shows only days and hours, so 90061 gives "1天1小时". Below a day the form is
        // H:MM:SS, so 3725 gives "1:02:05".
        if (dayTotal > 0)
        {
            return string.Format("{0}天{1}小时", dayTotal, hourTotal);
        }
        else
            if (hourTotal > 0)
        {
            return string.Format("{0}:{1}:{2}", hourTotal, minuteTotal.ToString("00"), secondTotal.ToString("00"));
        }
        else if (minuteTotal > 0)
        {
            return string.Format("0:{0}:{1}", minuteTotal.ToString("00"), secondTotal.ToString("00"));
        }
        else
        {
            return string.Format("0:00:{0}", secondTotal.ToString("00"));
        }
    }

    /// <summary>
    /// 秒转中文 汉字格式
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    public static string showSurplusTimeString(int _time)
    {
        if (_time <= 0)
        {
            return "0秒";
        }

        long tempTime = _time;

        int secondTotal = (int)tempTime % 60;
        int minuteTotal = 0;
        if (tempTime >= 60)
        {
            minuteTotal = (int)tempTime / 60;
        }

        int hourTotal = 0;
        if (minuteTotal >= 60)
        {
            hourTotal = minuteTotal / 60;

            minuteTotal = minuteTotal % 60;
        }
        int dayTotal = 0;
        if (hourTotal >= 24)
        {
            dayTotal = hourTotal / 24;

            hourTotal = hourTotal % 24;
        }
        // Only the two largest units show, with the second one zero-padded: 3725 gives "1小时02分"
        // and 65 gives "1分05秒". One day or more gives just the day count.
        if (dayTotal > 0)
        {
            return string.Format("{0}天", dayTotal, hourTotal);
        }
        else
            if (hourTotal > 0)
        {
            return string.Format("{0}小时{1}分", hourTotal, minuteTotal.ToString("00"));
        }
        else if (minuteTotal > 0)
        {
            return string.Format("{0}分{1}秒", minuteTotal, secondTotal.ToString("00"));
        }
        else
        {
            return string.Format("{0}秒", secondTotal);
        }
    }

    /// <summary>
    /// 秒转中文 汉字格式
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    public static string ShowSimpleTimeString(int _time)
    {
        if (_time <= 0)
        {
            return "0秒";
        }

        long tempTime = _time;

        int secondTotal = (int)tempTime % 60;
        int minuteTotal = 0;
        if (tempTime >= 60)
        {
            minuteTotal = (int)tempTime / 60;
        }

        int hourTotal = 0;
        if (minuteTotal >= 60)
        {
            hourTotal = minuteTotal / 60;

            minuteTotal = minuteTotal % 60;
        }
        int dayTotal = 0;
        if (hourTotal >= 24)
        {
            dayTotal = hourTotal / 24;

            hourTotal = hourTotal % 24;
        }
        // Shows only the largest nonzero unit, truncated: 3725 gives "1时" and 90061 gives "1天".
        if (dayTotal > 0)
        {
            return string.Format("{0}天", dayTotal);
        }
        else
            if (hourTotal > 0)
        {
            return string.Format("{0}时", hourTotal);
        }
        else if (minuteTotal > 0)
        {
            return string.Format("{0}分", minuteTotal);
        }
        else
        {
            return string.Format("{0}秒", secondTotal);
        }
    }

    /// <summary>
    /// 秒转小时与分 0:00 冒号分隔格式
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    public static string ShowSplitTime(int _time)
    {
        if (_time <= 0)
        {
            return "0秒";
        }

        long tempTime = _time;

        int minuteTotal = 0;
        // Seconds are dropped and hours are not folded into days. 90061 gives 1501 minutes, then
        // 25 hours and 1 minute, so the result is "25:01". Anything from 1 to 59 seconds gives
        // "0:00".
        minuteTotal = (int)tempTime / 60;

        int hourTotal = 0;
        hourTotal = minuteTotal / 60;
        minuteTotal = minuteTotal % 60;

        return string.Format("{0}:{1}", hourTotal, minuteTotal.ToString("00"));
    }
}
