// The start: does the engine host's part. It builds each scene that the scripts load in code, since
// engine scene files are not written, then plays from typed lines: a button's name, or frames and keys.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Fills PlayerLoop.Scenes with a builder for each scene name. Being a static constructor, it runs
/// before Main, Open or Click is first used, so a load by name always finds its builder. Both
/// settings scenes share one builder, and each level passes its number to Level.
/// </summary>
public static class Game
{
    static Game()
    {
        PlayerLoop.Scenes["Title Menu"] = () => Make("Untagged", typeof(MainMenu));
        PlayerLoop.Scenes["Difficulty"] = () => Make("Untagged", typeof(DifficultyChange));
        PlayerLoop.Scenes["Settings Menu"] = PlayerLoop.Scenes["Settings Menu Game"] = () => Make("Untagged", typeof(BackSettings), typeof(VolumeControl));
        PlayerLoop.Scenes["Credits Screen"] = () => Make("Untagged", typeof(BackSettings));
        PlayerLoop.Scenes["Game Over"] = () => Make("Untagged", typeof(GameOverMenu));
        PlayerLoop.Scenes["Level One"] = () => Level(1);
        PlayerLoop.Scenes["Level Two"] = () => Level(2);
        PlayerLoop.Scenes["Level Three"] = () => Level(3);
    }

    public static void Main()
    {
        Open("Title Menu");
        int frames = 0;
        // Reads until the scripts quit or input ends. Each line is a button name, or an optional
        // frame count followed by key names held for those frames. The status is printed after
        // every line, unknown names included.
        for (string line; !Application.quitCalled && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // TryParse writes 0 into frames when it fails, so frames is used only when counted is
            // true; "30 LeftArrow W" gives 30 frames holding two keys.
            bool counted = words.Length > 0 && int.TryParse(words[0], out frames);
            var keys = words.Skip(counted ? 1 : 0).ToArray();
            // A lone word is tried as a button first and falls through to keys when no script
            // declares it. So "Escape" plays one frame holding Escape, and "60" plays 60 frames
            // with no keys, since All is true on an empty list. An empty line plays one frame.
            if (words.Length != 1 || !Click(words[0]))
            {
                if (keys.All(k => Enum.IsDefined(typeof(KeyCode), k))) PlayerLoop.Run(counted ? frames : 1, keys.Select(Enum.Parse<KeyCode>).ToArray());
                else Console.WriteLine("no such button or key: " + line);
            }
            Console.WriteLine(Status());
        }
    }

    public static void Open(string scene)
    {
        // Plays no frame; play starts only with a later Run or Click, which is why the tests'
        // Start adds one frame.
        SceneManager.LoadScene(scene);
        PlayerLoop.Run(0);
    }

    /// <summary>Clicks the button that a public method of a script in the scene stands for, then runs a frame.</summary>
    public static bool Click(string button)
    {
        // Walks every MonoBehaviour of every live object in Live order and takes the first whose
        // own class declares a public instance method of that name. Inherited methods such as
        // GetComponent never match, and since no arguments are passed, only parameterless methods
        // fit.
        foreach (var script in PlayerLoop.Live.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            var method = script.GetType().GetMethod(button, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null) continue;
            method.Invoke(script, null);
            // One frame lets the click's effect, such as a scene load, show in PlayerLoop.Scene
            // before the caller reads it.
            PlayerLoop.Run(1);
            return true;
        }
        return false;
    }

    public static string Status()
    {
        var player = Object.FindObjectOfType<PlayerController>();
        // Menus have no PlayerController, so they report only the scene name.
        if (player == null) return PlayerLoop.Scene;
        // Counts go by tag suffix, so "Red Enemy" and the other coloured enemies count together,
        // and "Ultimate Wave" counts among the waves.
        int enemies = PlayerLoop.Live.Count(o => o.tag.EndsWith("Enemy")), waves = PlayerLoop.Live.Count(o => o.tag.EndsWith("Wave"));
        // Assumes a PauseMenu and a Score wherever a player is, which every level built by Level
        // provides.
        return $"{PlayerLoop.Scene}: meter {PlayerController.count}, beatReady {player.beatReady}, isPaused {Object.FindObjectOfType<PauseMenu>().isPaused}, "
            + $"{Object.FindObjectOfType<Score>().timerText.text}, enemies {enemies}, waves {waves}";
    }

    static GameObject Make(string tag, params Type[] scripts)
    {
        // The GameObject constructor already puts the object in Live. Components go on in the
        // order given, which is the order GetComponent searches.
        var made = new GameObject { tag = tag };
        foreach (var script in scripts) made.AddComponent(script);
        return made;
    }

    static GameObject Prefab(string tag, params Type[] scripts)
    {
        var prefab = Make(tag, scripts);
        // Taken out of Live so the template itself neither plays nor is found; copies made by
        // Instantiate go through the GameObject constructor and so do join Live.
        PlayerLoop.Live.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Builds a level for number 1 to 3. Level 1 gives all four waves the plain PlayerWave script
    /// and has one generator at y 4.5. Level 2 uses the coloured wave scripts and adds a generator
    /// at x 4.5 that spawns only the blue enemy. Level 3 adds a second generator at y -4.5.
    /// </summary>
    static void Level(int number)
    {
        // Fields the scripts read are wired by hand here, as AddComponent fills none of them.
        var player = Make("Player", typeof(Collider2D), typeof(Rigidbody2D), typeof(Animator), typeof(PlayerController)).GetComponent<PlayerController>();
        player.anim = player.GetComponent<Animator>();
        Type[] waveScripts = { typeof(RedWaveScript), typeof(BlueWaveScript), typeof(GreenWaveScript), typeof(YellowWaveScript) };
        string[] colours = { "Red", "Blue", "Green", "Yellow" };
        var waves = new GameObject[4];
        var enemies = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            waves[i] = Prefab(colours[i] + " Wave", typeof(Rigidbody2D), typeof(Collider2D), number == 1 ? typeof(PlayerWave) : waveScripts[i]);
            // Only PlayerWave is handed its Rigidbody2D; the coloured wave scripts get none from
            // here.
            if (number == 1) waves[i].GetComponent<PlayerWave>().myRb = waves[i].GetComponent<Rigidbody2D>();
            enemies[i] = Prefab(colours[i] + " Enemy", typeof(Rigidbody2D), typeof(Collider2D), typeof(EnemyScript));
            enemies[i].GetComponent<EnemyScript>().myRb = enemies[i].GetComponent<Rigidbody2D>();
        }
        (player.redWave, player.blueWave, player.greenWave, player.yellowWave) = (waves[0], waves[1], waves[2], waves[3]);
        player.ultBeat = Prefab("Ultimate Wave", typeof(UltimateWave), typeof(Collider2D));

        Generator(4.5f, enemies);
        if (number > 1)
        {
            var vertical = Make("Untagged", typeof(Rigidbody2D), typeof(VertEnemyGenerator));
            vertical.transform.position = new Vector3(4.5f, 0f, 0f);
            vertical.GetComponent<VertEnemyGenerator>().enemy = enemies[1];
        }
        if (number > 2) Generator(-4.5f, enemies);

        // By the stub collider's rule, scale 20 gives a circle of radius 10 about the origin.
        Make("Untagged", typeof(Collider2D), typeof(BulletDestroyer)).transform.localScale = new Vector3(20f, 20f, 1f);
        Make("Untagged", typeof(LevelLoader)).GetComponent<LevelLoader>().levelToLoad = "Game Over";
        var score = Make("Untagged", typeof(Text), typeof(Score));
        score.GetComponent<Score>().timerText = score.GetComponent<Text>();
        // An empty object serves as the pause canvas; the pause test checks its active flag along
        // with isPaused.
        var canvas = Make("Untagged");
        Make("Untagged", typeof(PauseMenu)).GetComponent<PauseMenu>().pauseMenuCanvas = canvas;
    }

    static void Generator(float y, GameObject[] enemies)
    {
        // Each generator holds the same four enemy prefabs, so the two generators in level 3 spawn
        // the same kinds.
        var generator = Make("Untagged", typeof(Rigidbody2D), typeof(EnemyGenerator));
        generator.transform.position = new Vector3(0f, y, 0f);
        var script = generator.GetComponent<EnemyGenerator>();
        (script.red, script.blue, script.green, script.yellow) = (enemies[0], enemies[1], enemies[2], enemies[3]);
    }
}
