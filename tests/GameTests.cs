/*
 * Drives the example game without a window. Game.Open and Game.Click move between scenes, and
 * PlayerLoop.Run plays frames with keys held. Each test then checks the scene name, the static
 * meter PlayerController.count, the tagged objects in PlayerLoop.Live and the scripts' fields.
 * Levels open through Start, which adds one frame of play, or through Game.Open where a script
 * must change before any frame. Spawn places copies of a level's prefabs, which are not live
 * themselves. The meter, time scale and quit flag are static and outlive each test, so tests run
 * one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, as in a player: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs, through the example's scenes and the stand-in's player loop.</summary>
public class GameTests
{
    static T Find<T>() where T : Component => Object.FindObjectOfType<T>();
    static PlayerController Player => Find<PlayerController>();
    /// <summary>
    /// Counts by tag suffix, so "Wave" also counts the Ultimate Wave and "Enemy" counts every
    /// colour.
    /// </summary>
    static int Alive(string kind) => PlayerLoop.Live.Count(o => o.tag.EndsWith(kind));

    static void Start(string level)
    {
        Game.Open(level);
        PlayerLoop.Run(1);
    }

    static GameObject Spawn(GameObject prefab, float x, float y)
    {
        // The copy joins Live through the GameObject constructor, unlike the prefab it copies.
        var spawned = Object.Instantiate(prefab);
        spawned.transform.position = new Vector3(x, y, 0f);
        return spawned;
    }

    /// <summary>Runs frames one at a time and gives the furthest from 0 that the coordinate reached.</summary>
    static float Furthest(int frames, Func<float> coordinate)
    {
        // Starts at 0 and takes absolute values, so a sweep to either edge counts.
        float furthest = 0f;
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Run(1);
            furthest = Math.Max(furthest, Math.Abs(coordinate()));
        }
        return furthest;
    }

    [Theory]
    [InlineData("Title Menu", "StartButton", "Difficulty")]
    [InlineData("Title Menu", "SettingsButton", "Settings Menu")]
    [InlineData("Title Menu", "CreditsButton", "Credits Screen")]
    [InlineData("Difficulty", "EasyButton", "Level One")]
    [InlineData("Difficulty", "MediumButton", "Level Two")]
    [InlineData("Difficulty", "HardButton", "Level Three")]
    [InlineData("Difficulty", "Back", "Title Menu")]
    [InlineData("Settings Menu", "Back", "Title Menu")]
    [InlineData("Credits Screen", "Back", "Title Menu")]
    [InlineData("Game Over", "Continue", "Title Menu")]
    [InlineData("Level One", "Settings", "Settings Menu Game")]
    [InlineData("Level One", "Exit", "Title Menu")]
    public void ButtonsOpenTheirScenes(string scene, string button, string opened)
    {
        Game.Open(scene);
        // Click has already played one frame, which is enough for the load to show in the scene
        // name.
        Assert.True(Game.Click(button));
        Assert.Equal(opened, PlayerLoop.Scene);
    }

    [Fact]
    public void ExitButtonQuits()
    {
        Game.Open("Title Menu");
        Game.Click("ExitButton");
        // The same flag ends Game.Main's input loop.
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void EscapeTogglesThePauseThatStopsTimeAndResumeEndsIt()
    {
        Start("Level One");
        var pause = Find<PauseMenu>();
        // Escape held over two frames still leaves the game paused, so holding the key does not
        // toggle the pause on every frame.
        PlayerLoop.Run(2, KeyCode.Escape);
        Assert.True(pause.isPaused && pause.pauseMenuCanvas.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        string timer = Find<Score>().timerText.text;
        // Thirty paused frames holding LeftArrow and W must leave the timer, the facing and the
        // wave count unchanged.
        PlayerLoop.Run(30, KeyCode.LeftArrow, KeyCode.W);
        Assert.Equal(timer, Find<Score>().timerText.text);
        Assert.Equal(0f, Player.transform.up.x);
        Assert.Equal(0, Alive("Wave"));
        PlayerLoop.Run(1, KeyCode.Escape);
        Assert.False(pause.isPaused);
        PlayerLoop.Run(1, KeyCode.Escape);
        Game.Click("Resume");
        PlayerLoop.Run(1);
        Assert.False(pause.isPaused || pause.pauseMenuCanvas.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ArrowsTurnThePlayerFiveDegreesAFrame()
    {
        Start("Level One");
        // At 5 degrees a frame, 18 frames turn 90 degrees left. The stub's up is (-sin, cos) of
        // the angle, giving up.x = -1. Nine frames back to the right leave 45 degrees, so up.x =
        // -sin 45 = -0.707.
        PlayerLoop.Run(18, KeyCode.LeftArrow);
        Assert.Equal(-1f, Player.transform.up.x, 3);
        PlayerLoop.Run(9, KeyCode.RightArrow);
        Assert.Equal(-MathF.Sqrt(0.5f), Player.transform.up.x, 3);
    }

    [Theory]
    [InlineData(KeyCode.D, "Red Wave")]
    [InlineData(KeyCode.W, "Blue Wave")]
    [InlineData(KeyCode.A, "Green Wave")]
    [InlineData(KeyCode.S, "Yellow Wave")]
    public void KeysFireTheirWaveFromThePlayerAlongItsFacing(KeyCode key, string tag)
    {
        Start("Level Two");
        // After the 90-degree turn the player faces -x from the origin, so the wave starts at x 0
        // with an x velocity of -waveSpeed.
        PlayerLoop.Run(18, KeyCode.LeftArrow);
        PlayerLoop.Run(1, key);
        var wave = PlayerLoop.Live.Single(o => o.tag.EndsWith("Wave"));
        Assert.Equal(tag, wave.tag);
        Assert.Equal(0f, wave.transform.position.x);
        Assert.Equal(-Player.waveSpeed, wave.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void ContactCostsFiveHaltsTheEnemyThenFiveEachSecond()
    {
        // Set before the level opens, to show that opening resets the meter to 50.
        PlayerController.count = 7f;
        Start("Level One");
        Assert.Equal(50f, PlayerController.count);
        // A red enemy at y 0.9 touches the player at the origin on the first frame: 50 - 5 = 45,
        // and the enemy stops.
        var enemy = Spawn(Find<EnemyGenerator>().red, 0f, 0.9f);
        PlayerLoop.Run(1);
        Assert.Equal(45f, PlayerController.count);
        Assert.Equal(0f, enemy.GetComponent<Rigidbody2D>().velocity.y);
        // The timer test implies 60 frames a second. At 51 frames after contact, under a second
        // has passed, so there is no second cost yet. At 66 frames it has passed, giving 45 - 5 =
        // 40.
        PlayerLoop.Run(50);
        Assert.Equal(45f, PlayerController.count);
        PlayerLoop.Run(15);
        Assert.Equal(40f, PlayerController.count);
    }

    [Fact]
    public void MeterIsClampedBetweenZeroAndHundred()
    {
        Start("Level One");
        // 103 is clamped to 100 within a frame, and -5 to 0.
        PlayerController.count = 98f + 5f;
        PlayerLoop.Run(1);
        Assert.Equal(100f, PlayerController.count);
        PlayerController.count = -5f;
        PlayerLoop.Run(1);
        Assert.Equal(0f, PlayerController.count);
    }

    [Fact]
    public void FullMeterReadiesTheBeatThatSpaceFires()
    {
        Start("Level One");
        PlayerController.count = 100f;
        // After two frames at 100, beatReady and the animator's isReady flag are set. Space then
        // fires the ultimate wave and takes the meter from 100 to 50.
        PlayerLoop.Run(2);
        Assert.True(Player.beatReady && Player.anim.GetBool("isReady"));
        PlayerLoop.Run(1, KeyCode.Space);
        Assert.Equal(50f, PlayerController.count);
        Assert.False(Player.beatReady);
        Assert.NotNull(Find<UltimateWave>());
    }

    [Fact]
    public void BeatStaysReadyAsTheMeterDropsAndSpaceWaitsForIt()
    {
        Start("Level One");
        // At the starting meter of 50, Space fires nothing.
        PlayerLoop.Run(1, KeyCode.Space);
        Assert.Null(Find<UltimateWave>());
        PlayerController.count = 100f;
        PlayerLoop.Run(1);
        // Once ready, the beat stays ready when the meter falls back to 60.
        PlayerController.count = 60f;
        PlayerLoop.Run(1);
        Assert.True(Player.beatReady);
    }

    [Fact]
    public void ColouredWaveWidensAndKnocksItsColourAlongAddingFive()
    {
        Start("Level Two");
        // W fires the blue wave straight up, since rotation 0 faces +y, toward a blue enemy at y
        // 2.5. Fifteen frames later the wave has grown, the match has added 5 (50 to 55) and the
        // enemy moves along y at waveSpeed.
        PlayerLoop.Run(1, KeyCode.W);
        var enemy = Spawn(Find<EnemyGenerator>().blue, 0f, 2.5f);
        PlayerLoop.Run(15);
        var wave = Find<BlueWaveScript>().transform.localScale;
        Assert.True(wave.x > 1f && wave.y > 1f);
        Assert.Equal(55f, PlayerController.count);
        Assert.Equal(Player.waveSpeed, enemy.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void WrongColourCostsFiveOnlyBeforeTheWavesFirstMatch()
    {
        Start("Level Three");
        var generator = Find<EnemyGenerator>();
        // Copies go to (3, -3), away from the player at the origin, so only wave and enemy meet.
        // Red is wrong before any match: 50 - 5 = 45. Blue matches and brings the meter back to
        // 50. Green after that costs nothing, leaving 50.
        Spawn(Player.blueWave, 3f, -3f);
        Spawn(generator.red, 3f, -3f);
        PlayerLoop.Run(1);
        Assert.Equal(45f, PlayerController.count);
        Spawn(generator.blue, 3f, -3f);
        PlayerLoop.Run(1);
        Spawn(generator.green, 3f, -3f);
        PlayerLoop.Run(1);
        Assert.Equal(50f, PlayerController.count);
    }

    [Fact]
    public void PlainWavesKnockRedAlongAndDestroyTheOtherColours()
    {
        Start("Level One");
        // In level 1 every key fires the plain PlayerWave, here red (D) and blue (W), both upward;
        // the red enemy is knocked along y at waveSpeed and the blue one is destroyed.
        PlayerLoop.Run(1, KeyCode.D);
        PlayerLoop.Run(1, KeyCode.W);
        var generator = Find<EnemyGenerator>();
        var red = Spawn(generator.red, 0f, 2.5f);
        var blue = Spawn(generator.blue, 0f, 2.5f);
        PlayerLoop.Run(15);
        Assert.Equal(Player.waveSpeed, red.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.DoesNotContain(blue, PlayerLoop.Live);
    }

    [Fact]
    public void UltimateWaveKnocksEnemiesOutAndGoesWaitTimeAfterItsLatestTouch()
    {
        Start("Level One");
        // One frame at 100 readies the beat before Space fires it.
        PlayerController.count = 100f;
        PlayerLoop.Run(1);
        PlayerLoop.Run(1, KeyCode.Space);
        var wave = Find<UltimateWave>().gameObject;
        // A green enemy at x 3 is expected to be pushed toward larger x.
        var enemy = Spawn(Find<EnemyGenerator>().green, 3f, 0f);
        PlayerLoop.Run(180);
        Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.x > 0f);
        // The wave spends one frame at y 12, away from everything, then returns. From then on it
        // outlives 240 frames and is gone within 70 more.
        wave.transform.position = new Vector3(0f, 12f, 0f);
        PlayerLoop.Run(1);
        wave.transform.position = new Vector3(0f, 0f, 0f);
        PlayerLoop.Run(240);
        Assert.Contains(wave, PlayerLoop.Live);
        PlayerLoop.Run(70);
        Assert.DoesNotContain(wave, PlayerLoop.Live);
    }

    [Fact]
    public void GeneratorSweepsBetweenTheEdgesSpawningBurstsOfThree()
    {
        Start("Level One");
        var generator = Find<EnemyGenerator>().transform;
        // Within 510 frames the generator comes about 4.5 from the centre in x with three enemies
        // out, and the next 60 frames add one more.
        Assert.InRange(Furthest(510, () => generator.position.x), 4.4f, 4.7f);
        Assert.Equal(3, Alive("Enemy"));
        PlayerLoop.Run(60);
        Assert.Equal(4, Alive("Enemy"));
    }

    [Fact]
    public void VerticalGeneratorSweepsSpawningBurstsOfItsEnemy()
    {
        Game.Open("Level Two");
        // Opened without Start's extra frame so the horizontal generator is off before it can
        // spawn, leaving only the vertical one, whose enemies are all blue.
        Find<EnemyGenerator>().enabled = false;
        var generator = Find<VertEnemyGenerator>().transform;
        Assert.InRange(Furthest(720, () => generator.position.y), 4.4f, 4.7f);
        Assert.Equal(3, Alive("Blue Enemy"));
        Assert.Equal(3, Alive("Enemy"));
    }

    [Fact]
    public void EnemyHeadsForTheCentreFacingItsWay()
    {
        Start("Level One");
        // The offset from (3, 4) to the centre is (-3, -4), of length 5, and the velocity matches
        // it. Facing that way, up is the unit direction (-0.6, -0.8), so up.y = -0.8.
        var enemy = Spawn(Find<EnemyGenerator>().yellow, 3f, 4f);
        PlayerLoop.Run(1);
        Assert.Equal(-3f, enemy.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(-4f, enemy.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal(-0.8f, enemy.transform.up.y, 3);
    }

    [Fact]
    public void WhatLeavesThePlayAreaIsDestroyed()
    {
        Start("Level One");
        // S fires the yellow wave; it is still live after 60 frames and gone 180 frames later.
        PlayerLoop.Run(1, KeyCode.S);
        PlayerLoop.Run(60);
        Assert.Equal(1, Alive("Wave"));
        PlayerLoop.Run(180);
        Assert.Equal(0, Alive("Wave"));
    }

    [Fact]
    public void EmptyMeterOpensGameOver()
    {
        Start("Level One");
        // A meter of 1 keeps play going; only 0 opens Game Over.
        PlayerController.count = 1f;
        PlayerLoop.Run(1);
        Assert.Equal("Level One", PlayerLoop.Scene);
        PlayerController.count = 0f;
        PlayerLoop.Run(1);
        Assert.Equal("Game Over", PlayerLoop.Scene);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsRollingOverAtSixty()
    {
        Game.Open("Level One");
        // With the generator off before any frame, no enemies spawn during the minute of play.
        // Thirty frames show 0.5 seconds, so a frame is 1/60 s. 30 + 3575 = 3605 frames make about
        // 60.08 s, which rolls over to 1m 0.
        Find<EnemyGenerator>().enabled = false;
        PlayerLoop.Run(30);
        Assert.StartsWith("Timer: 0m 0.5", Find<Score>().timerText.text);
        PlayerLoop.Run(3575);
        Assert.StartsWith("Timer: 1m 0.", Find<Score>().timerText.text);
    }
}
