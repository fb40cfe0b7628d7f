/*
 * Drives the example level through Level.Frame and checks what a player sees: walking, jumping,
 * regeneration, death, punches, magic shots, the enemy's patrol, the kill floor, the star and the
 * moon. Each test starts from a freshly built Level1 and reaches objects through GameObject.Find,
 * so the names set in Build are part of what is checked. Run holds the same keys for a number of
 * frames, and Logged captures what Debug.Log prints during a run.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does for a player, on the level as the example lays it out, then
/// the rules those rest on.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test boots and rebuilds Level1, killing
    /// whatever the last test left.
    /// </summary>
    public LevelTests() => Level.Boot();

    static GameObject Player => GameObject.Find("Player");
    static PlayerControls Controls => Player.GetComponent<PlayerControls>();
    static GameObject Enemy => GameObject.Find("Enemy");
    static GameObject[] Shots => Level.Shots();

    static void Run(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++) Level.Frame(keys);
    }

    /// <summary>
    /// A y of 0.5 puts a 1-high box exactly on the ground's top.
    /// </summary>
    static void Place(GameObject o, float x) => o.transform.position = new Vector3(x, 0.5f, 0);

    static string Logged(Action run)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        // The finally restores the console even when the run throws, so later output stays
        // visible.
        try { run(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void Walk()
    {
        Run(61, "Right");
        Assert.Equal(8f, Player.transform.position.x, 0.01f);
        Assert.Equal("move", Player.GetComponent<Animator>().state);
        Run(1);
        Assert.Equal("walking", Player.GetComponent<Animator>().state);
        Run(2, "Left");
        Assert.False(Controls.isFacingRight);
        Assert.Equal(-1f, Player.transform.localScale.x);
        Assert.True(Player.transform.position.x < 8f);
    }

    static float Hop(int held)
    {
        float top = 0;
        Run(1, "Jump");
        Assert.Equal("jump", Player.GetComponent<Animator>().state);
        Run(held, "Jump");
        // The comma part runs one idle frame after each sample, so top is read before each of the
        // 80 frames, including the one right after the held jump.
        for (int i = 0; i < 80; i++, Run(1)) top = Math.Max(top, Player.transform.position.y);
        // An exact 0.5 holds because the stub's physics snaps a landing box to the ground's top
        // plus half its height.
        Assert.Equal(0.5f, Player.transform.position.y);
        return top;
    }

    [Fact]
    public void JumpHeldGoesHigherThanATap()
    {
        float tap = Hop(0);
        Assert.True(Hop(40) > tap + 1);
    }

    [Fact]
    public void JumpInTheAirOnlyLogsNotGrounded()
    {
        Run(1, "Jump");
        Run(5);
        // Five frames after the jump the player is still rising; a lower velocity after the second
        // press shows that the press added no lift.
        float rising = Player.GetComponent<Rigidbody2D>().velocity.y;
        Assert.Contains("not grounded", Logged(() => Run(1, "Jump")));
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < rising);
    }

    [Fact]
    public void RegenFillsTheHudAndStopsAt100()
    {
        Controls.hp = 50;
        Controls.mp = 0;
        Run(60);
        // From 50 HP and 0 MP, 60 frames give 54 and 15, and each HUD bar shows its value over
        // 100.
        Assert.Equal((54, 15), (Controls.hp, Controls.mp));
        Assert.Equal(0.54f, GameObject.Find("healthJuice").GetComponent<Image>().fillAmount);
        Assert.Equal(0.15f, GameObject.Find("magicJuice").GetComponent<Image>().fillAmount);
        // From 99, the same 60 frames stop at the cap of 100.
        Controls.hp = Controls.mp = 99;
        Run(60);
        Assert.Equal((100, 100), (Controls.hp, Controls.mp));
    }

    [Fact]
    public void DeathReloadsTheScene()
    {
        Run(30, "Right");
        Controls.mp = 10;
        Controls.hp = 0;
        Run(1);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        // The reload runs Build again, so the new objects come back with their starting values and
        // positions.
        Assert.Equal((100, 100), (Controls.hp, Controls.mp));
        Assert.Equal(0f, Player.transform.position.x);
        Assert.Equal(8f, Enemy.transform.position.x);
    }

    [Fact]
    public void PunchHitsOncePerBoxUntilTheNextPunch()
    {
        // The enemy walks right in front of the player at the player's own speed.
        Place(Enemy, 1.2f);
        // The TestPrint event at clip time 0 logs in the same frame as the press.
        Assert.Contains("test", Logged(() => Run(1, "Right", "Fire1")));
        Run(15, "Right");
        Assert.Equal("punch", Player.GetComponent<Animator>().state);
        Run(10, "Right");
        Assert.Equal("move", Player.GetComponent<Animator>().state);
        // Each of the two hit boxes deals its 10 once, taking the enemy from 30 to 10.
        Assert.Equal(10, Enemy.GetComponent<EnemyScript>().hp);
        Assert.All(Controls.Attacks[0].GetComponent<PunchAttackScript>().HitBoxes, box => Assert.False(box.GetComponent<BoxCollider2D>().enabled));
        Run(1, "Right", "Fire1");
        Run(25, "Right");
        // The second punch deals the last 10; the enemy is destroyed and Find gives null.
        Assert.Null(Enemy);
    }

    [Fact]
    public void PunchWithoutPunchAttackLogsAttackNotFound()
    {
        Controls.Attacks.RemoveAt(0);
        Assert.Contains("attack not found!", Logged(() => Run(1, "Fire1")));
        Assert.NotEqual("punch", Player.GetComponent<Animator>().state);
    }

    [Fact]
    public void MagicCastsAProjectileThatHitsTheEnemy()
    {
        Run(1, "Fire2");
        Assert.Equal(50, Controls.mp);
        Run(7);
        GameObject shot = Assert.Single(Shots);
        // The shot appears where MagicHitBox sits, one unit ahead of the player at x 0, then moves
        // 0.5 a frame.
        Assert.Equal(1f, shot.transform.position.x);
        Run(1);
        Assert.Equal(1.5f, shot.transform.position.x);
        Run(30);
        Assert.Empty(Shots);
        // The shot's 20 damage takes the enemy from 30 to 10, and the shot is gone.
        Assert.Equal(10, Enemy.GetComponent<EnemyScript>().hp);
    }

    [Fact]
    public void MagicCastFacingLeftMovesLeftAndIsGoneAfter60Frames()
    {
        Run(1, "Left");
        Run(8, "Fire2");
        GameObject shot = Assert.Single(Shots);
        float x = shot.transform.position.x;
        Run(1);
        // Facing left flips the player's scale, so the shot moves 0.5 a frame toward negative x.
        Assert.Equal(x - 0.5f, shot.transform.position.x);
        Run(58);
        Assert.Single(Shots);
        Run(1);
        Assert.Empty(Shots);
    }

    [Fact]
    public void MagicBelow50MpDoesNothing()
    {
        Controls.mp = 49;
        Run(10, "Fire2");
        // No cast happens, so only regeneration raises MP from 49 to 51 over the ten frames.
        Assert.Equal(51, Controls.mp);
        Assert.Empty(Shots);
        Assert.Equal("walking", Player.GetComponent<Animator>().state);
    }

    [Fact]
    public void EnemyPatrolsHurtsOncePerContactAndDies()
    {
        Run(60);
        // In 60 frames the enemy walks from 8 to 16 and turns, its x scale flipping to -1.
        Assert.Equal(16f, Enemy.transform.position.x, 0.01f);
        Assert.Equal(-1f, Enemy.transform.localScale.x);
        Place(Player, 14);
        Run(30);
        // One contact takes the enemy's 40 damage off 100 once; the range allows for regeneration
        // over the 30 frames.
        Assert.InRange(Controls.hp, 60, 62);
        Enemy.GetComponent<EnemyScript>().hp = 0;
        Run(1);
        Assert.Null(Enemy);
    }

    [Fact]
    public void KillFloorPutsAFallingPlayerBackOnTheGround()
    {
        // At 19.9 the player is 0.1 from the first ground's edge, so walking right drops it into
        // the gap between 20 and 24.
        Place(Player, 19.9f);
        Run(10, "Right");
        Run(38);
        Assert.True(Player.transform.position.y < -5);
        Assert.Equal(Player.transform.position.x, GameObject.Find("KillFloor").transform.position.x);
        Run(40);
        Assert.Equal(0.5f, Player.transform.position.y);
        Assert.InRange(Player.transform.position.x, 19.9f, 20.2f);
    }

    [Fact]
    public void StarIsCollectedOnTouch()
    {
        // A player box centred at 14.5 overlaps the star's trigger, which runs from 14.5 to 15.5.
        Place(Player, 14.5f);
        Run(1);
        Assert.True(Controls.StarGet);
        Assert.Null(GameObject.Find("Star"));
    }

    [Theory]
    [InlineData(true, "Level2")]
    [InlineData(false, "Level1")]
    public void MoonWithTheStarEndsTheLevel(bool star, string next)
    {
        Controls.StarGet = star;
        // At 29.5 the player overlaps the moon's trigger, which spans x 29.5 to 30.5; the end
        // image shows only with the star, and only then does Fire1 move on to Level2.
        Place(Player, 29.5f);
        Run(1);
        Assert.Equal(star, GameObject.Find("EndImage").GetComponent<Image>().color.a > 0);
        Run(1, "Fire1");
        Assert.Equal(next, SceneManager.GetActiveScene().name);
    }
}
