using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Helpers for the shop tests (tests/ShopTests.cs): the game started online, the shop rows that the scene
/// table holds, and the store's billing reply played as the device would send it.</summary>
public static class Shop
{
    /// <summary>Starts the game against the server stand-in up to the main menu; dispose to stop the server.</summary>
    public static IDisposable Online()
    {
        Boot.Prepare();
        Boot.ServerStandIn server = Boot.Server();
        Boot.Online();
        return server;
    }

    const string ServerVariable = "SHOP_TEST_SERVER";
    static readonly string PrefsFile = "shop-relaunch-prefs-" + Environment.ProcessId;

    /// <summary>Serves the given server stand-in (made outside Isolated.Run, so that it outlives one launch) for
    /// Relaunch; dispose to stop it.</summary>
    public static IDisposable Serve(GameServer.Server server)
    {
        System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        File.Delete(Path.Combine(Path.GetTempPath(), PrefsFile));
        Environment.SetEnvironmentVariable(ServerVariable, "ws://127.0.0.1:" + port);
        System.Net.HttpListener listener = GameServer.Program.Start(server, port);
        return listener;
    }

    /// <summary>A launch of the game on this device (PlayerPrefs kept in a file between launches) against the server
    /// that Serve runs; Boot.Online then starts it.</summary>
    public static void Relaunch(bool again)
    {
        Boot.Prepare();
        EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), PrefsFile);
        if (!again) PlayerPrefs.SetInt("isPassCourse", 1);
        BestHTTP.WebSocket.WebSocket.ServerUrl = Environment.GetEnvironmentVariable(ServerVariable);
    }

    /// <summary>The shown screen's row of that type that sells the pack of that iapId (as the scene table sets it).</summary>
    public static T Row<T>(int iapId) where T : IapItemBase
    {
        return Array.Find(UIBaseManager.GetCurCvs().GetUiCvs().GetComponentsInChildren<T>(), row => row.iapId == iapId);
    }

    /// <summary>The store's reply to the last billing order (rst 1 = paid), as the device sends it to GameStaticController.</summary>
    public static void StoreReplies(bool paid)
    {
        string oid = GameSDKManager.GetInstance().GetIapIns().billingOrder.ToString().PadLeft(8, '0');
        GameSDKManager.GetInstance().OnMessageBilling("{\"oid\":\"" + oid + "\",\"rst\":" + (paid ? 1 : 0) + "}");
    }

    /// <summary>The open pop-up made from the prefab of that name, if any (pop-ups go on the menu scene's canvas, or the game scene's).</summary>
    public static GameObject Border(string name)
    {
        Transform cvs = UIBaseManager.GetCurCvs().GetUiCvs().transform;
        return Under(cvs.parent ?? cvs, name + "(Clone)");
    }

    static GameObject Under(Transform t, string name)
    {
        if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Under(t.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    public static void Frames(float seconds = 0.5f)
    {
        Boot.Run(() => false, seconds);
    }
}
