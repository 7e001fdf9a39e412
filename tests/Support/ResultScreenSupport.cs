using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that start on a result screen: a classic match played to its finish screen as the player plays it.
/// </summary>
public static class ResultScreen
{
    /// <summary>The returning player of Arena.Online, with what save adds to the device's save and to the server's
    /// records before the game starts. Dispose the server at the end.</summary>
    public static Boot.ServerStandIn Online(Action<GameServer.Server> save)
    {
        Boot.Prepare();
        PlayerPrefsX.SetIntList("MultiTrophys", new List<int> { 60 });
        PlayerPrefsX.SetIntList("UnlockStageStatus", new List<int> { 2, 2 });
        PlayerPrefs.SetInt("isUnlockClassic", 3);
        Boot.ServerStandIn server = Boot.Server();
        save(server.Server);
        Boot.Online();
        return server;
    }

    /// <summary>From the main menu, a classic match (level 1) played to its finish screen as PlayAimed plays it.</summary>
    public static ClassicFinishUi PlayClassic()
    {
        Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
        PlayAimed(Arena.Match<ClassicControl>(1));
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsClassicFinish", 10), "no finish screen");
        return Boot.Screen<ClassicFinishUi>();
    }

    /// <summary>A classic or battle match played to its end, the player aiming each arrow as a skilled player would:
    /// the sight on the centre, allowing for the wind the screen shows (the first match against a rival is then
    /// won).</summary>
    public static void PlayAimed(GameControl game)
    {
        Assert.True(Arena.Play(game, () =>
        {
            if (game.getShootStatus() == ShootStatus.aiming && game.shooterManager.isSelf) Aim(game);
            return game.getShootStatus() == ShootStatus.gameOver;
        }, 600), "the match did not end");
    }

    static void Aim(GameControl game)
    {
        Vector3 centre = game.bridleManager.transform.position;
        Vector3 wind = game.environmentManager.AddWindOffset(game.shooterManager.arrow, game.GetBridleDesignDistance());
        for (int i = 0; i < 3; i++)     // the sight and the arrow turn with the archer
        {
            Vector3 d = centre - wind - game.shooterManager.sight.transform.position;
            d.z = centre.z - game.shooterManager.arrow.transform.position.z;
            game.shooterManager.transform.rotation = Quaternion.LookRotation(d);
        }
    }
}
