// The host: does the engine's part for the game. It sets the Resources folder and the PlayerPrefs file, points the
// server address at the server stand-in, registers the scenes, loads the first one and runs frames in real time,
// printing what the game logs, until the start arrives somewhere (a menu canvas, a game scene, or a popup that
// waits for the player), then says where and exits.
//   dotnet run --project host [-- [seconds] [--prefs FILE] [--server ws://127.0.0.1:18080]]
// Start the server stand-in first (dotnet run --project stubs/GameServer -- 18080) to go online; without it the
// start stops at the game's network-failure popup.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = 60f;
        string prefs = Path.Combine(Path.GetTempPath(), "archery-host-playerprefs.txt");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--server" && i + 1 < args.Length) BestHTTP.WebSocket.WebSocket.ServerUrl = args[++i];
            else if (!float.TryParse(args[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
            {
                Console.Error.WriteLine("usage: Host [seconds] [--prefs FILE] [--server URL]");
                return 2;
            }
        }

        EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        EngineHost.PlayerPrefsFile = prefs;
        GameScenes.Register();
        Console.WriteLine("host: prefs " + prefs + ", server " + BestHTTP.WebSocket.WebSocket.ServerUrl);

        UnityEngine.SceneManagement.SceneManager.LoadScene(GameScenes.First);
        const float dt = 1f / 30;
        Stopwatch clock = Stopwatch.StartNew();
        string where = null;
        int frames = 0;
        while (clock.Elapsed.TotalSeconds < seconds && !EngineHost.QuitRequested)
        {
            EngineHost.Step(dt);
            frames++;
            where = Arrived();
            if (where != null) break;
            double ahead = frames * dt - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        EngineHost.Shutdown();
        Console.WriteLine("host: " + (where ?? (EngineHost.QuitRequested ? "the game quit" : "still loading")) + " in scene "
            + EngineHost.CurrentScene + " after " + clock.Elapsed.TotalSeconds.ToString("0.0") + " s ("
            + EngineHost.Exceptions.Count + " exceptions)");
        return 0;
    }

    // Where the start has arrived, or null while it is still on its way.
    static string Arrived()
    {
        if (Object.FindObjectOfType<LoginFailBorder>() != null) return "stopped at the network-failure popup (Retry / Play offline)";
        if (Object.FindObjectOfType<GameUpdateBorder>() != null) return "stopped at the update prompt";
        string scene = EngineHost.CurrentScene;
        if (scene == "MainMenu" && UIBaseManager.GetCurCvs() != null && UIBaseManager.GetCurCvs().GetUiCvs() != null)
            return "arrived at the main menu, canvas " + UIBaseManager.GetCurCvs().GetUiCvs().name + " shown";
        if (Array.IndexOf(GameScenes.GameSceneNames, scene) >= 0 && Object.FindObjectOfType<GameSenceInitor>() != null)
            return "arrived at game scene '" + scene + "', mode " + GameDataManager.gameMode;
        return null;
    }
}
