using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the game scene and runs the commands read from standard input.
/// Usage: dotnet run --project example [-- --lang zh|en]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int lang = Array.IndexOf(args, "--lang");
        Application.systemLanguage = lang >= 0 && lang + 1 < args.Length && args[lang + 1] == "zh"
            ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "example.prefs");
        PlayerPrefs.Load();
        GameScene.Build();
        string line;
        while (!Application.IsQuitting && (line = Console.In.ReadLine()) != null)
            Commands.Run(line);
        PlayerPrefs.Save();
    }
}
