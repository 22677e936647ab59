/*
 * Drives SoundManager, XMLLoad and DateTimeUtil through the engine test host and checks what they
 * leave in the audio sources, the returned strings and PlayerPrefs. The sound tests build the
 * manager with StartSound, play clips, then step or run frames so timed effects finish before
 * volumes and Lua callback counts are read. Table lookups load XML through a fresh ResourceManager
 * per call. The NPC record tests move the clock forward with SetTimeDifference. The constructor
 * and Dispose both clear PlayerPrefs, the time offset and the engine, since all three are shared
 * statics.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LuaFramework;
using UnityEngine;
using Xunit;

// Music and effects through SoundManager, config lookups on the shipped tables and the
// NPC records in PlayerPrefs, and DateTimeUtil's formatters and server time offset.
public class DataSoundTests : IDisposable
{
    /// <summary>
    /// The two sources StartSound creates; the tests read clip, isPlaying and volume straight off
    /// them.
    /// </summary>
    AudioSource bg, effect;
    /// <summary>
    /// The Lua host from StartSound, used to fetch the Callback closure and to read the Done
    /// counter.
    /// </summary>
    LuaManager lua;

    public DataSoundTests()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        // A zero offset makes GetNowInt and getNowDate follow the real clock at the start of each
        // test.
        DateTimeUtil.SetTimeDifference(0);
    }

    public void Dispose()
    {
        DateTimeUtil.SetTimeDifference(0);
        PlayerPrefs.DeleteAll();
        EngineHost.Reset();
    }

    // GameXyFarmManager (made by the Lua test host) with its two audio children, as Global.Start
    // builds it, and the managers added through the facade as StartUpCommand adds them.
    SoundManager StartSound()
    {
        // Callback returns OnEnd, which adds one to done each time it runs, and Done returns the
        // count, so a test can tell how often an effect's end callback fired.
        lua = LuaTestHost.Start("done = 0\nfunction OnEnd() done = done + 1 end\n"
            + "function Callback() return OnEnd end\nfunction Done() return done end");
        GameObject root = GameObject.Find("GameXyFarmManager");
        GameObject b = new GameObject("BackGroundAudio");
        GameObject e = new GameObject("EffectSoundAudio");
        bg = b.AddComponent<AudioSource>();
        effect = e.AddComponent<AudioSource>();
        b.transform.SetParent(root.transform);
        e.transform.SetParent(root.transform);
        AppFacade.Instance.AddManager<ResourceManager>(ManagerName.Resource);
        SoundManager sound = AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
        sound.InitSoundMgr();
        return sound;
    }

    static XmlNode Table(string name)
    {
        // Each call builds a new ResourceManager on its own GameObject and loads the named table,
        // so a lookup does not depend on managers set up elsewhere in the test.
        return new GameObject("Res").AddComponent<ResourceManager>().LoadXmlStr(name);
    }

    // ---- music and effects ----

    [Fact]
    public void MusicAndEffectPlayDuckTheMusicAndCallLua()
    {
        // The saved music volume is 0.8; the ducked level checked below is 0.8 × 0.7 = 0.56.
        PlayerPrefs.SetFloat("BackGroud", 0.8f);
        SoundManager sound = StartSound();

        sound.PlayBgSound("bg_farm");
        Assert.Equal("bg_farm", bg.clip.name);
        Assert.True(bg.isPlaying);
        Assert.Equal(0.8f, bg.volume, 3);

        sound.PlayEffectSound("click", (LuaInterface.LuaFunction)lua.CallFunction("Callback")[0]);
        EngineHost.Step();
        Assert.Equal("click", effect.clip.name);
        Assert.True(effect.isPlaying);
        Assert.Equal(0.56f, bg.volume, 3);

        // 0.4 s covers the 0.25 s click, so by the end the effect has stopped, the music is back
        // at 0.8 and OnEnd has run once.
        EngineHost.Run(0.4f);
        Assert.False(effect.isPlaying);
        Assert.Equal(0.8f, bg.volume, 3);
        Assert.Equal(1, Convert.ToInt32(lua.CallFunction("Done")[0]));

        sound.StopBackSound();
        Assert.False(bg.isPlaying);
    }

    [Fact]
    public void SoundSwitchesAndUnknownNames()
    {
        SoundManager sound = StartSound();
        // The switch is written after StartSound, yet music still stays off, so it is read at play
        // time and not only at init.
        PlayerPrefs.SetInt("LuaFramework_BackSound", 1);
        PlayerPrefs.SetFloat("BackGroud", 0.3f);
        sound.PlayBgSound("bg_farm");
        // Music off: the volume still follows the saved setting, nothing plays.
        Assert.False(bg.isPlaying);
        Assert.Equal(0.3f, bg.volume, 3);

        // With the effect switch at 1 the clip never plays and the Lua callback is not called, so
        // done stays 0 even after 0.5 s.
        PlayerPrefs.SetInt("LuaFramework_SoundEffect", 1);
        sound.PlayEffectSound("click", (LuaInterface.LuaFunction)lua.CallFunction("Callback")[0]);
        EngineHost.Run(0.5f);
        Assert.False(effect.isPlaying);
        Assert.Equal(0, Convert.ToInt32(lua.CallFunction("Done")[0]));

        // Clearing PlayerPrefs turns both switches back on; an unknown name then throws
        // KeyNotFoundException from both play calls.
        PlayerPrefs.DeleteAll();
        Assert.Throws<KeyNotFoundException>(() => sound.PlayBgSound("no_such_clip"));
        Assert.Throws<KeyNotFoundException>(() => sound.PlayEffectSound("no_such_clip"));
    }

    [Fact]
    public void MusicStaysLoweredWhileALaterEffectStillPlays()
    {
        // Trace: click runs from 0 to 0.25 and harvest from 0.1 to 0.6. At 0.4 the first wait is
        // over, but harvest still plays, so the music stays at 0.7, the unset volume of 1 ducked.
        // At 0.8 both effects are done and it returns to 1.
        SoundManager sound = StartSound();
        sound.PlayEffectSound("click");      // 0.25 s
        EngineHost.Run(0.1f);
        sound.PlayEffectSound("harvest");    // 0.5 s, still playing when the first wait ends
        EngineHost.Run(0.3f);
        Assert.True(effect.isPlaying);
        Assert.Equal(0.7f, bg.volume, 3);
        EngineHost.Run(0.4f);
        Assert.Equal(1f, bg.volume, 3);
    }

    // ---- config lookups and NPC records ----

    [Fact]
    public void TablesAnswerTheLookups()
    {
        // Lookups return semicolon-terminated fields, one row after another; GetAudioClip lists
        // the music table's clip names in order.
        Assert.Equal(new[] { "bg_farm", "click", "harvest" }, XMLLoad.GetAudioClip(Table("music")));
        // City rows come back as id;name;parent and are picked by the parent column: 0 gives ids 1
        // to 3 and 2 gives 201 to 203, each row ending in the parent asked for.
        Assert.Equal("1;北京;0;2;广东;0;3;浙江;0;", XMLLoad.GetCityInfo(Table("city"), "0"));
        Assert.Equal("201;广州;2;202;深圳;2;203;珠海;2;", XMLLoad.GetCityInfo(Table("city"), "2"));
        // The protect time 1800 for id 2001 is also the ninth field of that id's out_put info
        // string.
        Assert.Equal("1800", XMLLoad.Getout_putProtectSec(Table("out_put"), "2001"));
        Assert.Equal("1;600;1001;3;1002;1;1;10;1800;2;", XMLLoad.Getout_putInfo(Table("out_put"), "2001"));
        Assert.Equal("丰收;buff_harvest;3600;1;20;1;", XMLLoad.GetbuffInfo(Table("buff"), "1"));
        // The same table answers both keys, with three fields for streng and two for steal.
        Assert.Equal("300;5;10;", XMLLoad.Getsteal_numberInfo(Table("steal_number"), "streng"));
        Assert.Equal("5;1800;", XMLLoad.Getsteal_numberInfo(Table("steal_number"), "steal"));
    }

    [Fact]
    public void LookupsWithNoMatchGiveEmpty()
    {
        // An id or key with no row gives an empty string rather than null or an exception; no city
        // row has 101 as its parent.
        Assert.Equal("", XMLLoad.Getout_putProtectSec(Table("out_put"), "9999"));
        Assert.Equal("", XMLLoad.GetCityInfo(Table("city"), "101"));
        Assert.Equal("", XMLLoad.Getsteal_numberInfo(Table("steal_number"), "other"));
        // A crop with no ingredients lists none.
        Assert.Equal("2;120;1;0;600;0;", XMLLoad.Getout_putInfo(Table("out_put"), "1001"));
    }

    [Fact]
    public void PetPKRecordKeepsOneTimePerExactId()
    {
        int t0 = DateTimeUtil.GetNowInt();
        // The record sits under npcPetPK plus the user id. Ids match whole, so 3 finds nothing
        // while only 13 is stored.
        XMLLoad.setNpcPetPKData("u1", "13");
        // "3" is inside "13" but is not a recorded id.
        Assert.Equal(0, XMLLoad.getNpcPetPKData("u1", "3"));

        // With the clock 100 s ahead, 3 is stamped with the later time and 13 keeps its first
        // time; each range allows one second of real clock tick.
        DateTimeUtil.SetTimeDifference(100);
        XMLLoad.setNpcPetPKData("u1", "3");
        Assert.InRange(XMLLoad.getNpcPetPKData("u1", "3"), t0 + 100, t0 + 101);
        Assert.InRange(XMLLoad.getNpcPetPKData("u1", "13"), t0, t0 + 1);

        DateTimeUtil.SetTimeDifference(200);
        XMLLoad.setNpcPetPKData("u1", "13");
        Assert.InRange(XMLLoad.getNpcPetPKData("u1", "13"), t0 + 200, t0 + 201);
        // 13 is updated in place, not appended again: two ids with their times split into four
        // comma fields.
        Assert.Equal(4, PlayerPrefs.GetString("npcPetPKu1").Split(',').Length);
        // Records are kept per user, so u2 sees none.
        Assert.Equal(0, XMLLoad.getNpcPetPKData("u2", "13"));
    }

    [Fact]
    public void StealRecordRestartsOnANewDay()
    {
        // An empty record reads as -1. Stored entries follow it, comma separated, in the order
        // they were added.
        Assert.Equal("-1", XMLLoad.getNpcStealData("u1"));
        XMLLoad.setNpcStealData("1001:2", "u1");
        XMLLoad.setNpcStealData("1002:1", "u1");
        Assert.Equal("-1,1001:2,1002:1", XMLLoad.getNpcStealData("u1"));

        // One day forward, the stored date no longer matches today, so the read drops the old
        // entries and the next write starts over.
        DateTimeUtil.SetTimeDifference(86400);
        Assert.Equal("-1", XMLLoad.getNpcStealData("u1"));
        XMLLoad.setNpcStealData("1003:1", "u1");
        Assert.Equal("-1,1003:1", XMLLoad.getNpcStealData("u1"));
        // The stored string begins with today's date; reads show -1 in its place.
        Assert.Equal(DateTimeUtil.getNowDate() + ",1003:1", PlayerPrefs.GetString("npcStealDatau1"));
    }

    [Fact]
    public void NameHeadCacheKeepsTheFirstHeadAndMatchesNamesOnly()
    {
        XMLLoad.SetNpcNameHead("小明", "head_3", "u1");
        XMLLoad.SetNpcNameHead("小红", "head_7", "u1");
        // A second head for the same name is ignored, and the first one stays.
        XMLLoad.SetNpcNameHead("小明", "head_9", "u1");
        Assert.Equal("head_3", XMLLoad.GetNpcNameHead("小明", "u1"));
        Assert.Equal("head_7", XMLLoad.GetNpcNameHead("小红", "u1"));
        // Found in the record as a head, not as a name.
        Assert.Null(XMLLoad.GetNpcNameHead("head_3", "u1"));
        // The cache is kept per user.
        Assert.Null(XMLLoad.GetNpcNameHead("小明", "u2"));
    }

    // ---- time formatting and server offset ----

    [Fact]
    public void FormattersOnGivenSeconds()
    {
        // 125 s is 2 min 5 s and 3725 s is 1 h 2 min 5 s, both shown as h:mm:ss. 90061 s is 1 day
        // plus 1 h 1 min 1 s, and past a day only days and hours are shown.
        Assert.Equal("0:02:05", DateTimeUtil.showHourMinuteSecondString(125));
        Assert.Equal("1:02:05", DateTimeUtil.showHourMinuteSecondString(3725));
        Assert.Equal("1天1小时", DateTimeUtil.showHourMinuteSecondString(90061));
        // showSurplusTimeString keeps the two largest units: minutes and seconds for 125, hours
        // and minutes for 3725.
        Assert.Equal("2分05秒", DateTimeUtil.showSurplusTimeString(125));
        Assert.Equal("1小时02分", DateTimeUtil.showSurplusTimeString(3725));
        // ShowSimpleTimeString keeps only the largest unit, so 3725 s gives 1 hour.
        Assert.Equal("1时", DateTimeUtil.ShowSimpleTimeString(3725));
        // ShowSplitTime gives whole hours and minutes with no day split: 90061 s is 25 h plus 61
        // s, so 25:01.
        Assert.Equal("25:01", DateTimeUtil.ShowSplitTime(90061));
        // Noon UTC on Monday 5 January 1970, a Monday in every time zone.
        Assert.Equal("星期一", DateTimeUtil.showTimeWeek(4 * 86400 + 43200));

        int before = DateTimeUtil.GetNowInt();
        DateTimeUtil.SetTimeDifference(3600);
        // The offset is added to the clock, so GetNowInt moves 3600 ahead, plus at most one second
        // of tick.
        Assert.InRange(DateTimeUtil.GetNowInt() - before, 3600, 3601);
        Assert.Equal("0", DateTimeUtil.getResidueTime("00:00:00"));
    }

    [Fact]
    public void FormattersAtTheEdges()
    {
        // Zero is padded to 00:00:00, unlike 7 s, which gives 0:00:07.
        Assert.Equal("00:00:00", DateTimeUtil.showHourMinuteSecondString(0));
        Assert.Equal("0:00:07", DateTimeUtil.showHourMinuteSecondString(7));
        // Negative seconds are shown as zero seconds.
        Assert.Equal("0秒", DateTimeUtil.showSurplusTimeString(-5));
        // Past a day this formatter shows only the day count, so 90061 s drops its hour, minute
        // and second.
        Assert.Equal("1天", DateTimeUtil.showSurplusTimeString(90061));
        Assert.Equal("59秒", DateTimeUtil.showSurplusTimeString(59));
        Assert.Equal("2天", DateTimeUtil.ShowSimpleTimeString(172800));
        Assert.Equal("2分", DateTimeUtil.ShowSimpleTimeString(125));
        // Zero is shown in seconds, while 59 s gives 0:00 because seconds below a minute are
        // dropped.
        Assert.Equal("0秒", DateTimeUtil.ShowSplitTime(0));
        Assert.Equal("0:00", DateTimeUtil.ShowSplitTime(59));
    }
}
