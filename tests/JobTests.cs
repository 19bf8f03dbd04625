/*
 * Checks the example scene through the host's text commands: each test's constructor sends console
 * output to a StringWriter and rebuilds the scene, and the test then runs commands and asserts on
 * output lines, positions and states. Sounds and particles appear only as printed lines, so Count
 * is how the tests observe them. All, Alive, Place and Shown see only objects that are active and
 * not yet removed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    readonly StringWriter output = new();

    public JobTests()
    {
        Console.SetOut(output);
        Program.Build();
    }

    static void Run(params string[] commands) => Array.ForEach(commands, Program.Do);

    /// <summary>
    /// Counts whole output lines equal to the given text, across everything printed since the
    /// constructor ran.
    /// </summary>
    int Count(string line) => output.ToString().Split(Environment.NewLine).Count(l => l == line);

    static GameObject[] All(string name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(o => o.name == name).ToArray();

    static bool Alive(GameObject gameObject) => All(gameObject.name).Contains(gameObject);

    static float Length(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

    static Vector3 Place(string name) => GameObject.Find(name).transform.position;

    static bool Shown(string name) => GameObject.Find(name) != null;

    [Fact]
    public void BallsDropOneASecondWithinMaxX()
    {
        Run("wait 3.1");
        Assert.Equal(4, Count("sound effect"));
        Assert.Equal(4, All("ball(Clone)").Select(b => b.transform.position).Distinct().Count(p => Math.Abs(p.x) <= 2.5f && p.y < 4.4f));
    }

    [Fact]
    public void BallsGoWhenClickedOrTwoSecondsAfterLandingFirstOnTheFloor()
    {
        Run("wait 0.1");
        var first = GameObject.Find("ball(Clone)");
        // The first ball touches the bomb before the floor, so after 2.1 s it is expected to
        // remain; the second touches the floor first and is expected to be gone once 2 s have
        // passed.
        Run("hit ball(Clone) bomb", "hit ball(Clone) floor", "wait 2.1");
        Assert.True(Alive(first) && Count("des") == 0);
        Run("click ball(Clone)");
        Assert.False(Alive(first));
        var second = GameObject.Find("ball(Clone)");
        Run("hit ball(Clone) floor", "wait 1.9");
        Assert.True(Alive(second) && Count("des") == 1 && Count("sound destroy") == 1);
        Run("wait 0.1");
        Assert.False(Alive(second));
        Assert.Equal(2, Count("sound destroy"));
    }

    [Fact]
    public void SpaceShootsABallAtTheCursorTimesSpeed()
    {
        Run("mouse 1500 800", "space");
        var shot = All("ball(Clone)").Single(b => b.transform.position.Equals(new Vector3(0, -4, 0)));
        // With the camera at the origin, cursor (1500, 800) maps to world ((1500 - 960) / 108,
        // (800 - 540) / 108) = (5, 260 / 108); times speed 2 this is (10, 520 / 108), checked to
        // four decimal places.
        Assert.Equal(0, Length(new Vector2(10, 520f / 108) - shot.GetComponent<Rigidbody2D>().velocity), 4);
    }

    [Fact]
    public void ClickOpensTheLauncherForHalfASecondAndLaunchesAMissileUnderIt()
    {
        Run("click");
        Assert.True(Shown("missileLopen1") && Shown("missileLopen2") && !Shown("missileLclose"));
        // GetComponentInParent walks up transform.parent, so this expects the missile clone to be
        // placed under the launcher.
        Assert.True(Place("missile(Clone)").Equals(Place("missleSpawn")) && GameObject.Find("missile(Clone)").transform.GetComponentInParent<missleShooter>() != null);
        Run("wait 0.5");
        Assert.True(!Shown("missileLopen1") && !Shown("missileLopen2") && Shown("missileLclose"));
    }

    [Fact]
    public void MissileIsTossedThenHomesOnTheBombAndExplodesOnce()
    {
        Run("click", "wait 1");
        var missile = GameObject.Find("missile(Clone)");
        var distance = Length(Place("bomb") - Place("missile(Clone)"));
        Assert.True(Count("sound launch") == 1 && Count("particles smoke") == 1 && Place("missile(Clone)").y > -3);
        Run("wait 0.5");
        Assert.True(Length(Place("bomb") - Place("missile(Clone)")) < distance - 1);
        // The same contact is sent twice to check that the explosion sound and particles still
        // appear only once.
        Run("trigger missile(Clone) bomb", "trigger missile(Clone) bomb");
        Assert.False(missile.GetComponent<SpriteRenderer>().sprite != null || missile.GetComponent<PolygonCollider2D>().enabled || GameObject.Find("smoke").GetComponent<ParticleSystem>().emission.enabled);
        Assert.True(Count("sound explosion") == 1 && Count("particles explosion") == 1 && !Place("Main Camera").Equals(default(Vector3)));
        Run("wait 3");
        Assert.False(Alive(missile));
        // With no object tagged bomb, the next missile is expected to fall below y = -1 instead of
        // homing.
        GameObject.Find("bomb").tag = null;
        Run("click", "wait 3");
        Assert.True(Count("particles smoke") == 2 && Place("missile(Clone)").y < -1);
    }

    [Fact]
    public void ShakeKeepsTheCameraWithinPowerForItsTimeThenPutsItBack()
    {
        UnityEngine.Object.FindObjectOfType<CameraShake>().ShakeCamera(0.5f, 1f);
        Run("wait 0.9");
        // Per these checks, the first ShakeCamera argument bounds the camera's distance from the
        // origin and the second is the shake's length in seconds.
        Assert.InRange(Length(Place("Main Camera")), 1e-6f, 0.5f);
        Run("wait 0.2");
        Assert.Equal(default, Place("Main Camera"));
    }

    [Fact]
    public void CloudsComeEveryFiveSecondsAtTheLeftAndTheNewestIsPushed()
    {
        Run("wait 10.1");
        var clouds = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.gameObject.name.StartsWith("cloud")).ToArray();
        // After 10.1 s, three clouds are expected, each showing the sprite its object is named
        // after, with x > -12 and 3 ≤ y ≤ 4.5.
        Assert.Equal(3, clouds.Count(c => c.sprite.name == c.gameObject.name && c.transform.position.x > -12 && c.transform.position.y is >= 3 and <= 4.5f));
        Assert.True(clouds[2].GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void FogComesEveryFiftySecondsFromTheFarLeftAndDrifts()
    {
        Run("wait 10");
        var fog = GameObject.Find("fog0").transform;
        Assert.True(fog.position.x > -36 && fog.position.y == 0 && fog.localScale.Equals(new Vector3(3.5f, 3.5f, 0)));
        Run("wait 40.1");
        Assert.Equal(2, All("fog0").Length);
    }

    [Fact]
    public void DestroyAreaRemovesWhateverEntersIt()
    {
        // Five steps in, a fog0 exists to send into the area.
        Run("wait 0.1", "trigger fog0 DestroyArea");
        Assert.Empty(All("fog0"));
    }
}
