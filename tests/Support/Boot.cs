using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game the way the host does (host/GameScenes registers the scenes), for the tests of every area.
/// Call inside Isolated.Run. Nothing here connects anywhere but 127.0.0.1.
/// </summary>
public static class Boot
{
    /// <summary>Engine ready: Resources folder, scenes, an empty PlayerPrefs store in memory, the server address
    /// at a closed local port (no server answers) until Server() points it at a running one.</summary>
    public static void Prepare(bool tutorialPassed = true)
    {
        EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        EngineHost.PlayerPrefsFile = null;
        EngineHost.Log = (level, message) => { };
        GameScenes.Register();
        BestHTTP.WebSocket.WebSocket.ServerUrl = "ws://127.0.0.1:" + FreePort();
        if (tutorialPassed) PlayerPrefs.SetInt("isPassCourse", 1);
    }

    /// <summary>Runs frames (1/30 s) until done() holds; false after maxSeconds of game time. Each frame yields the
    /// thread for 1 ms so that socket events from the server stand-in arrive.</summary>
    public static bool Run(Func<bool> done, float maxSeconds = 120f)
    {
        return EngineHost.RunUntil(() => { AwaitServer(); return done(); }, maxSeconds);
    }

    // Frames run much faster than real time here, while the game counts its server timeouts in frames: a frame
    // waits (a second at most) for what the loopback server has still to answer.
    static void AwaitServer()
    {
        Stopwatch clock = Stopwatch.StartNew();
        do Thread.Sleep(1);
        while (BestHTTP.WebSocket.WebSocket.Pending > 0 && clock.ElapsedMilliseconds < 1000);
    }

    /// <summary>Loads the first scene (the splash), as the engine does at launch.</summary>
    public static void Start()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(GameScenes.First);
    }

    /// <summary>Splash → loading → with no server the failure popup → Play offline → MainMenu/cvsMainMenu.</summary>
    public static void ToMainMenu()
    {
        Prepare();
        Start();
        Assert.True(Run(() => FailurePopup() != null), "no network-failure popup");
        FailurePopup().ClickBtnOffline();
        Assert.True(Run(AtMenu), "main menu not reached offline");
    }

    /// <summary>Splash (unless a scene is already loaded) → loading → server sync with the running stand-in →
    /// MainMenu/cvsMainMenu (Prepare and Server first).</summary>
    public static void Online()
    {
        if (EngineHost.CurrentScene == null) Start();
        Assert.True(Run(() => AtMenu() || FailurePopup() != null), "main menu not reached online");
        Assert.Null(FailurePopup());
        Assert.True(NetManager.GetInstance().IsOnlineReady(), "not online");
    }

    /// <summary>The main menu scene with cvsMainMenu shown and the game data prepared.</summary>
    public static bool AtMenu()
    {
        return EngineHost.CurrentScene == "MainMenu" && ShownCanvas() == "cvsMainMenu";
    }

    /// <summary>The name of the cvs* canvas UiCvsManager shows (null if none).</summary>
    public static string ShownCanvas()
    {
        UiCvsManager m = UIBaseManager.GetCurCvs();
        GameObject cvs = m == null ? null : m.GetUiCvs();
        return cvs == null || !cvs.activeInHierarchy ? null : cvs.name;
    }

    /// <summary>The script of the shown screen (e.g. Screen&lt;MenuUiManager&gt;()).</summary>
    public static T Screen<T>() where T : Component
    {
        GameObject cvs = UIBaseManager.GetCurCvs().GetUiCvs();
        return cvs.GetComponentInChildren<T>();
    }

    /// <summary>The loading screen's network-failure popup, if shown.</summary>
    public static LoginFailBorder FailurePopup()
    {
        return Object.FindObjectOfType<LoginFailBorder>();
    }

    /// <summary>Starts a level the way the menu does: mode and level set, then the loading scene, until the game
    /// scene runs (training as TrainStageBorder, the others after their match screen's set-up).</summary>
    public static void Play(GameMode mode, int level)
    {
        GameDataManager.gameMode = mode;
        if (mode == GameMode.classicsolo) ClassicDataManager.curLevel = level;
        else if (mode == GameMode.rush) RushDataManager.curLevel = level;
        else if (mode == GameMode.round) RoundDataManager.curLevel = level;
        else GameDataManager.curTrainLevel = level;
        GameLevTargetManager.ResetTargetData();
        SceneOperator.GotoScene("loading");
        Assert.True(Run(() => Object.FindObjectOfType<GameSenceInitor>() != null), "game scene not reached");
    }

    /// <summary>Starts the server stand-in on a free 127.0.0.1 port and points the game's server setting at it;
    /// dispose to stop it.</summary>
    public static ServerStandIn Server()
    {
        return new ServerStandIn();
    }

    public sealed class ServerStandIn : IDisposable
    {
        public readonly GameServer.Server Server = new GameServer.Server();
        readonly HttpListener listener;

        public ServerStandIn()
        {
            int port = FreePort();
            listener = GameServer.Program.Start(Server, port);
            BestHTTP.WebSocket.WebSocket.ServerUrl = "ws://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
