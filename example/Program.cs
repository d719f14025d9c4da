// The start: plays Unity's part for the game's scripts. It sets the player settings, registers
// the scenes' contents, loads the first scene and then runs the commands read from standard input
// (wait S, tap NAME, scroll NAME X, show) against the stand-in engine.
using System;
using System.Globalization;
using System.IO;
using cn.sharesdk.unity3d;
using UnityEngine;

public static class GameStart
{
    public const string BundleIdentifier = "com.zalvora.game.jump";
    public const string Version = "1.0.0";

    /// <summary>Player settings and scene contents, as the built player has them.</summary>
    public static void Setup(string persistentDataPath = null)
    {
        StandIn.SetPlayer(BundleIdentifier, Version, AppContext.BaseDirectory.TrimEnd('/'), persistentDataPath);
        StandIn.RegisterScene("Splash", () => new GameObject("SplashScene", typeof(SplashScene)));
        StandIn.RegisterScene("Loading", () =>
        {
            GameObject progress = new GameObject("Progress");
            GameObject text = new GameObject("m_ProgressImage", typeof(UnityEngine.UI.Text));
            text.transform.SetParent(progress.transform);
            progress.AddComponent<Progress>().m_ProgressImage = text.GetComponent<UnityEngine.UI.Text>();
        });
        StandIn.RegisterScene("MainScene", () =>
        {
            new GameObject("UIManager", typeof(RectTransform), typeof(UIManager));
            GameObject tools = new GameObject("[Tools]");
            new GameObject("ShareSDKHelper", typeof(ShareSDK), typeof(ShareSDKHelper)).transform.SetParent(tools.transform);
        });
        StandIn.RegisterScene("Test", () => new GameObject("test", typeof(test)));
    }

    /// <summary>Runs the commands until the input ends.</summary>
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "wait":
                    StandIn.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    StandIn.Tap(words[1]);
                    break;
                case "scroll":
                    if (!StandIn.Scroll(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)))
                    {
                        Console.WriteLine("No ScrollRect on " + words[1]);
                    }
                    break;
                case "show":
                    Console.Write(StandIn.Show());
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
    }

    public static void Main(string[] args)
    {
        Setup();
        StandIn.StartScene(args.Length > 0 ? args[0] : "Splash");
        Run(Console.In);
    }
}
