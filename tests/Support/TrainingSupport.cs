using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The player's and the engine's part in the tutorial and training levels: start the level as the program does,
/// hold, aim and release, and deliver the contact when the arrow reaches what it hits.
/// </summary>
public static class Training
{
    /// <summary>First launch (tutorial not passed), offline: the loading scene routes to the tutorial scene.</summary>
    public static CourseControl StartTutorial()
    {
        Boot.Prepare(false);
        Boot.Start();
        Assert.True(Boot.Run(() => Boot.FailurePopup() != null));
        Boot.FailurePopup().ClickBtnOffline();
        Assert.True(Boot.Run(() => Object.FindObjectOfType<CourseControl>() != null), "tutorial scene not reached");
        CourseControl cc = Object.FindObjectOfType<CourseControl>();
        Assert.True(Boot.Run(() => Ready(cc)));
        EngineHost.RunFor(0.5f);
        EngineHost.Exceptions.Clear();
        return cc;
    }

    /// <summary>From the main menu, a training level started as the stage border does, until the first draw.</summary>
    public static GameControl StartLevel(int level)
    {
        Boot.ToMainMenu();
        Boot.Play(GameMode.train, level);
        return Begun();
    }

    /// <summary>The level of the game scene, once its opening view is over and it waits for the first touch
    /// (the exceptions caught so far are cleared, so a test sees the level's own).</summary>
    public static GameControl Begun()
    {
        Assert.True(Boot.Run(() => Object.FindObjectOfType<GameControl>() != null, 20), "game scene not reached");
        GameControl gc = Object.FindObjectOfType<GameControl>();
        Assert.True(Boot.Run(() => gc.getShootStatus() == ShootStatus.showSence));
        Assert.True(Boot.Run(() => gc.getShootStatus() == ShootStatus.idle), "level not ready: " + gc.getShootStatus());
        EngineHost.RunFor(0.5f);
        EngineHost.Exceptions.Clear();           // from here on, what the level throws
        return gc;
    }

    /// <summary>Waiting for the player's touch (or already drawing on the next arrow).</summary>
    public static bool Ready(GameControl gc)
    {
        return gc.getShootStatus() == ShootStatus.idle || gc.getShootStatus() == ShootStatus.drawArrow;
    }

    /// <summary>Holds the finger down until the bow is fully drawn.</summary>
    public static void Draw(GameControl gc)
    {
        EngineHost.SetMouse(Vector3.zero, true);
        Assert.True(EngineHost.RunUntil(() => gc.getShootStatus() == ShootStatus.aiming, 5), "not drawn: " + gc.getShootStatus() + " " + (gc is CourseControl ? ((CourseControl)gc).gameCourse.step.ToString() : ""));
    }

    /// <summary>What the joystick does: turns the shooter so the sight points at the given point.</summary>
    public static void Aim(GameControl gc, Vector3 point)
    {
        Transform shooter = gc.shooterManager.transform;
        shooter.rotation = Quaternion.LookRotation(point - shooter.position);
        EngineHost.RunFor(0.2f);
    }

    /// <summary>Lifts the finger: the arrow leaves the bow.</summary>
    public static GameObject Release(GameControl gc)
    {
        GameObject arrow = gc.shooterManager.arrow;
        EngineHost.SetMouse(Vector3.zero, false);
        EngineHost.Step();
        return arrow;
    }

    /// <summary>Runs the flight until the arrow reaches the z of the object, then delivers the contact there.</summary>
    public static void Contact(GameObject arrow, GameObject target)
    {
        float z = target.transform.position.z;
        Assert.True(EngineHost.RunUntil(() => arrow.transform.position.z >= z, 5), "arrow never reached the target");
        EngineHost.Collide(target, arrow, arrow.transform.position);
    }

    /// <summary>One shot at the current face, aimed at the given offset from its centre, hitting the face.</summary>
    public static void Shot(GameControl gc, float dx = 0f, float dy = 0f)
    {
        Draw(gc);
        GameObject face = gc.bridleManager.gameObject;
        Aim(gc, face.transform.position + new Vector3(dx, dy, 0f));
        Contact(Release(gc), face);
    }

    /// <summary>A shot at a special target (balloon, gift box, bottle), aimed against the wind by the drift the game gives
    /// the arrow: as the engine's triggers do, the arrow enters each special target of the face that it passes within 0.25
    /// of its centre.</summary>
    public static void ShotThrough(GameControl gc, GameObject aimed)
    {
        Draw(gc);
        Aim(gc, aimed.transform.position - gc.environmentManager.AddWindOffset(gc.shooterManager.arrow, gc.GetBridleDesignDistance()));
        GameObject arrow = Release(gc);
        List<Transform> targets = new List<Transform>();
        foreach (MonoBehaviour m in gc.bridleManager.GetComponentsInChildren<MonoBehaviour>())
            if (m is BalloonTargets || m is GiftTarget || m is BottleTarget) targets.Add(m.transform);
        targets.Sort((a, b) => a.position.z.CompareTo(b.position.z));
        foreach (Transform target in targets)
        {
            float z = target.position.z;
            Assert.True(EngineHost.RunUntil(() => arrow.transform.position.z >= z, 5), "arrow never reached " + target.name);
            Vector3 off = arrow.transform.position - target.position;
            if (new Vector2(off.x, off.y).magnitude <= 0.25f) EngineHost.Trigger(target.gameObject, arrow.GetComponent<Collider>());
        }
    }

    /// <summary>A shot that flies past everything (no contact): the arrow is out once past the target.</summary>
    public static void Miss(GameControl gc)
    {
        Draw(gc);
        Aim(gc, gc.bridleManager.transform.position + new Vector3(3f, 0f, 0f));
        Release(gc);
    }

    /// <summary>Plays a level to its finish screen with bull's-eyes (level 1: 40 points meet every target).</summary>
    public static void Finish(GameControl gc, int shots)
    {
        for (int i = 0; i < shots; i++)
        {
            Shot(gc);
            Next(gc);
        }
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10), "no finish screen");
    }

    /// <summary>After a shot, runs until the next arrow is drawn or the level leaves play.</summary>
    public static ShootStatus Next(GameControl gc)
    {
        Assert.True(EngineHost.RunUntil(() => gc.getShootStatus() == ShootStatus.drawArrow || gc.getShootStatus() == ShootStatus.finish
            || gc.getShootStatus() == ShootStatus.waitContinue || gc.getShootStatus() == ShootStatus.gameOver, 10), "stuck in " + gc.getShootStatus());
        return gc.getShootStatus();
    }

    /// <summary>The device has a rewarded video ready (the test then plays its end with OnMessageVideoReward).</summary>
    public static void VideoReady()
    {
        EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
    }

    /// <summary>A tap anywhere on the screen.</summary>
    public static void Tap()
    {
        EngineHost.SetMouse(Vector3.zero, true);
        EngineHost.Step();
        EngineHost.SetMouse(Vector3.zero, false);
        EngineHost.Step();
    }
}
