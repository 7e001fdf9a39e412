using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the parts around a classic, rush or battle match: the player (a press held through the draw, released once
/// aiming) and the physics engine (an arrow that crosses a target face inside its rings sticks there: the face gets
/// the contact at the crossing point, after the physics step, as the engine reports it; a fruit is a trigger the
/// arrow passes through, and the person who holds the fruit is no face).
/// </summary>
public static class Arena
{
    /// <summary>A returning player online at the main menu (the three modes need the server): 60 battle trophies
    /// saved, which unlock classic, rush and the second stage (or the first given number of stages), with their
    /// unlock notices seen, and the gold given if more than the server's; then what else the save holds. Dispose the
    /// server at the end.</summary>
    public static Boot.ServerStandIn Online(int stages = 2, int gold = 0, Action save = null)
    {
        Boot.Prepare();
        PlayerPrefsX.SetIntList("MultiTrophys", new List<int> { 60 });
        PlayerPrefsX.SetIntList("UnlockStageStatus", new List<int>(new int[stages]).ConvertAll(s => 2));
        PlayerPrefs.SetInt("isUnlockClassic", 3);
        PlayerPrefs.SetInt("isUnlockRush", 3);
        if (save != null) save();
        Boot.ServerStandIn server = Boot.Server();
        Boot.Online();
        // The game seeds its draws from the clock at launch; a fixed seed makes the match (robot, AI plans, wind)
        // the same from run to run.
        UnityEngine.Random.InitState(1);
        GameDataManager.gold = Math.Max(GameDataManager.gold, gold);
        return server;
    }

    /// <summary>Taps a mode button of the main menu once it is enabled (the online counts come after a moment).</summary>
    public static void Tap(Func<MenuUiManager, UnityEngine.UI.Button> button, Action<MenuUiManager> handler)
    {
        MenuUiManager menu = Boot.Screen<MenuUiManager>();
        Assert.True(Boot.Run(() => button(menu).interactable, 10), "mode button not enabled");
        handler(menu);
    }

    /// <summary>On the shown select screen: steps the level slider to the level and taps its card.</summary>
    public static void Card(int level)
    {
        ClassicSleceUI select = Boot.Screen<ClassicSleceUI>();
        Boot.Run(() => select.sliderControl.index > 0, 2);
        while (select.sliderControl.index < level) select.sliderControl.ClickBtnNextLev();
        while (select.sliderControl.index > level) select.sliderControl.ClickBtnPrevLev();
        GameObject card = select.imgContent.transform.GetChild(level).gameObject;
        Assert.True(card.GetComponent<UnityEngine.UI.Button>().interactable, "level card locked");
        card.GetComponent<ClassicSoloItem>().ClickItemBtn();
    }

    /// <summary>Card(level), then runs the match screen until the game scene's controller has started.</summary>
    public static T Match<T>(int level) where T : GameControl
    {
        Card(level);
        Assert.True(Boot.Run(() => Object.FindObjectOfType<T>() != null, 30), "game scene not reached");
        T game = Object.FindObjectOfType<T>();
        Watch(game);
        EngineHost.Step();
        return game;
    }

    /// <summary>Runs frames with the player shooting on each of their turns, until done() holds.</summary>
    public static bool Play(GameControl game, Func<bool> done, float maxSeconds)
    {
        return EngineHost.RunUntil(() => { Press(game); return done(); }, maxSeconds);
    }

    /// <summary>Plays a battle to its end, noting the points of each scoring arrow (both sides) as they come.</summary>
    public static List<int> PlayBattle(RoundControl game)
    {
        List<int> points = new List<int>();
        int self = 0, other = 0;
        Assert.True(Play(game, () =>
        {
            if (RoundDataManager.selfScore > self) points.Add(RoundDataManager.selfScore - self);
            if (RoundDataManager.otherScore > other) points.Add(RoundDataManager.otherScore - other);
            self = RoundDataManager.selfScore;
            other = RoundDataManager.otherScore;
            return game.getShootStatus() == ShootStatus.gameOver;
        }, 600), "the battle did not end");
        return points;
    }

    static void Press(GameControl game)
    {
        ShootStatus s = game.getShootStatus();
        bool self = game.shooterManager != null && game.shooterManager.isSelf;
        bool down = self && (s == ShootStatus.idle || s == ShootStatus.drawArrow);
        EngineHost.SetMouse(new Vector3(400, 300, 0), down);
    }

    /// <summary>Delivers the contacts of the game's arrows with its target faces after each physics step.</summary>
    public static void Watch(GameControl game)
    {
        Dictionary<GameObject, Vector3> last = new Dictionary<GameObject, Vector3>();
        EngineHost.AfterPhysicsStep += () =>
        {
            if (game == null) return;
            foreach (GameObject shooter in game.senceInitor.shooters)
            {
                GameObject held = shooter == null ? null : shooter.GetComponent<ShooterManager>().arrow;
                if (held != null && !last.ContainsKey(held)) last[held] = held.transform.position;
            }
            foreach (GameObject arrow in new List<GameObject>(last.Keys))
            {
                if (arrow == null) { last.Remove(arrow); continue; }
                Vector3 from = last[arrow], to = arrow.transform.position;
                last[arrow] = to;
                if (arrow.transform.parent != null) continue;
                BridleManager hit = null;
                Vector3 at = Vector3.zero;
                bool fruit = game.targetsControl.family == TargetFamily.fruit;
                foreach (BridleManager face in game.targetsControl.GetComponentsInChildren<BridleManager>())
                {
                    if (fruit && face.GetComponent<FruitTargtet>() == null) continue;
                    float z = face.transform.position.z;
                    if (!(from.z < z && to.z >= z) || (hit != null && z >= hit.transform.position.z)) continue;
                    Vector3 p = from + (to - from) * ((z - from.z) / (to.z - from.z));
                    if (InsideRings(face, p)) { hit = face; at = p; }
                }
                if (hit == null) continue;
                if (fruit)
                {
                    EngineHost.Trigger(hit.gameObject, arrow.GetComponent<Collider>());
                    continue;
                }
                arrow.transform.position = at;
                last.Remove(arrow);
                EngineHost.Collide(hit.gameObject, arrow, at);
            }
        };
    }

    static bool InsideRings(BridleManager face, Vector3 p)
    {
        MultiChildsTargets multi = face as MultiChildsTargets;
        int parts = multi == null ? 1 : multi.childTargets.Count;
        for (int i = 0; i < parts; i++)
        {
            Vector3 d = p - face.GetBridleCenterPos(i);
            d.z = 0;
            if (d.magnitude <= 10 * face.GetRadiusPerRing(i)) return true;
        }
        return false;
    }
}
