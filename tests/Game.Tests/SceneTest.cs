using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test gets a fresh world: engine reset, the game's statics and the ad/IAP stand-ins'
/// statics cleared, Android in English, console captured (and checked for exceptions at the end).
/// </summary>
public abstract class SceneTest : IDisposable
{
    const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Type[] Generic = { typeof(Singleton<>), typeof(SingletonBehaviour<>), typeof(GameEvent.EventBase<>) };
    static readonly string[] Sdk = { "GoogleMobileAds.Api", "UnityEngine.Advertisements", "UnityEngine.Purchasing" };
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Out = new StringWriter();

    protected SceneTest()
    {
        PlayerLoop.Reset();
        foreach (var t in typeof(GameData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<')))
        {
            Clear(t);
            for (var b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && Generic.Contains(b.GetGenericTypeDefinition()))
                    Clear(b);
        }
        foreach (var t in typeof(RewardBasedVideoAd).Assembly.GetTypes().Where(t => Sdk.Contains(t.Namespace)))
            Clear(t);
        Application.platform = RuntimePlatform.Android;
        Application.systemLanguage = SystemLanguage.English;
        Application.IsQuitting = false;
        UnityEngine.Random.InitState(7);
        Console.SetOut(Out);
    }

    /// <summary>
    /// Collections are emptied, not dropped: the stand-ins keep using them.
    /// </summary>
    static void Clear(Type t)
    {
        foreach (var f in t.GetFields(Statics).Where(f => !f.IsLiteral))
            if (f.GetValue(null) is IDictionary d)
                d.Clear();
            else if (!f.IsInitOnly)
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Out.ToString());
    }

    protected static GameData Data => Singleton<GameData>.instance;
    protected static BattleFieldManager Field => GameScene.Get<BattleFieldManager>();
    protected static float Now => Field.CurrentTime;
    protected static int Tick => (int)Math.Round(Now / 0.02f);
    protected static float Reserve => NotifyCurrentTimeBack.defaultInstance.CurrentTimeBack;
    protected static Transform Player => GameScene.Find("Player").transform;
    protected static WinConditionManager Win => GameScene.Get<WinConditionManager>();

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Commands.Run(line);
    }

    protected static bool On(string name) => GameScene.Find(name).activeInHierarchy;
    protected static string Text(string name) => GameScene.Find(name).GetComponent<Text>().text;

    protected static List<BulletBase> Bullets() =>
        ((List<EntityBase>)typeof(BattleFieldManager).GetField("entities", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Field))
        .OfType<BulletBase>().ToList();

    /// <summary>
    /// Builds the scene (levels up to unlocked saved as unlocked) and runs the loading screen out.
    /// </summary>
    protected static void Launch(int unlocked = 1)
    {
        PlayerPrefs.SetInt("CURRENT_LEVEL_KEY", unlocked);
        GameScene.Build();
        Run("wait 160");
    }

    /// <summary>
    /// Opens the level list, selects the level and starts it, taking the power-up offer or not.
    /// </summary>
    protected static void Play(int level, bool ok = false) =>
        Run("click Levels", "wait 20", "click LevelItem " + level, "wait 20", "click Start", ok ? "click PowerUpOk" : "click PowerUpClose");

    /// <summary>
    /// Steers to x 5, off the spawn columns (x -4..4 every 2).
    /// </summary>
    protected static void Park() => Run("hold D 75");

    /// <summary>
    /// Spawns what path names just above the player: it meets the player on the next tick.
    /// </summary>
    protected static void Drop(string path = "Bullet/NormalBullet", float above = 0.6f) =>
        new CreateCommand(Player.position + new Vector3(0, above), path).Execute();

    protected static void Rewind(int frames) => Run("down left", "down right", "wait " + frames, "up left", "up right");

    /// <summary>
    /// A crash with the reserve spent by play: parked off the spawn columns for eight seconds, then
    /// rewound until the reserve ends it (right held first, so the player stays parked).
    /// </summary>
    protected static void Lose()
    {
        Park();
        Run("wait 400", "down right", "down left");
        while (Data.TimeState == TimeStateEnum.GoBack)
            PlayerLoop.RunFrame();
        Run("up left", "up right");
        Drop();
        Run("wait 3");
    }
}
