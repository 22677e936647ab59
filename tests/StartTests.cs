/*
 * Tests the start-up path from the Global component and AppFacade.StartUp. FreshGame resets the
 * engine host and clears two private statics by reflection: Global's isLaunch flag and AppFacade's
 * _instance. Both would otherwise survive from one test to the next in the same process, and other
 * test classes call FreshGame for that reason. Each test then checks that a second start adds
 * nothing.
 */
using System;
using System.Reflection;
using LuaFramework;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// A new process as far as the game's statics go: no Global launched, no facade made yet.
    /// </summary>
    internal static void FreshGame()
    {
        EngineHost.Reset();
        // GetField returns null if the field is renamed or its binding flags change, and SetValue
        // on null then throws NullReferenceException.
        typeof(Global).GetField("isLaunch", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(AppFacade).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    [Fact]
    public void StartingTheGameBuildsTheManagersOnce()
    {
        FreshGame();
        GameObject global = new GameObject("Global");
        global.AddComponent<Global>();
        EngineHost.Step();
        EngineHost.Step();

        Transform manager = global.transform.Find("GameXyFarmManager");
        Assert.NotNull(manager);
        Assert.NotNull(manager.Find("BackGroundAudio").GetComponent<AudioSource>());
        Assert.NotNull(manager.Find("EffectSoundAudio").GetComponent<AudioSource>());
        Type[] parts =
        {
            typeof(LuaFramework.Main), typeof(LoadingGlobal), typeof(Example), typeof(YomobManager),
            typeof(InMobiAdsManager), typeof(MintegralADManager), typeof(UnityADHelp),
            typeof(LuaManager), typeof(ResourceManager), typeof(SoundManager), typeof(NetworkManager), typeof(SDKManager),
        };
        foreach (Type part in parts)
        {
            Assert.True(manager.GetComponent(part) != null, part.Name);
        }
        // SDKManager.m_instance must point at the component built under the manager object, not at
        // another one.
        Assert.Same(manager.GetComponent<SDKManager>(), SDKManager.m_instance);

        // isLaunch is already set by the first Global, so a second one builds no GameXyFarmManager
        // child and adds no second LuaManager.
        GameObject second = new GameObject("Global");
        second.AddComponent<Global>();
        EngineHost.Step();
        Assert.Null(second.transform.Find("GameXyFarmManager"));
        Assert.Single(manager.GetComponents<LuaManager>());
    }

    [Fact]
    public void StartUpRunsOnceAndUnknownNamesDoNothing()
    {
        FreshGame();
        GameObject first = new GameObject("GameXyFarmManager");
        AppFacade.Instance.StartUp();
        Assert.NotNull(first.GetComponent<ResourceManager>());

        UnityEngine.Object.DestroyImmediate(first);
        GameObject second = new GameObject("GameXyFarmManager");
        // The second StartUp adds no ResourceManager to the new object, so start-up runs only once
        // for the facade.
        AppFacade.Instance.StartUp();
        Assert.Null(second.GetComponent<ResourceManager>());

        // An unregistered command name neither throws nor starts anything.
        AppFacade.Instance.SendMessageCommand("NoSuchCommand", 1);
        Assert.Null(second.GetComponent<LuaManager>());
    }
}
