// The host's part, as the Unity engine and the scene file would do it: builds the scene in code,
// runs the frames at 60 a second and reads typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>The screen in pixels; the camera shows 10 world units of height, 48 pixels a unit, centred on (0, 0).</summary>
    public const int Width = 800, Height = 480;
    /// <summary>
    /// Every frame the host runs is exactly this long, so time in the game is frames / 60: "wait
    /// 0.5" runs 30 frames.
    /// </summary>
    const float FrameTime = 1f / 60;

    public static void Main()
    {
        // One frame runs before the first report so that every enabled behaviour has had its Start
        // call. Each input line after that gets exactly one reply line, until end of input.
        Load();
        SceneManager.Frame(FrameTime);
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Builds the scene afresh, as the game's scene holds it.</summary>
    public static void Load()
    {
        SceneManager.Clear();
        // At z -10 with identity rotation, the camera sends its rays along +z. An orthographic
        // size of 5 over 480 pixels gives 2 * 5 / 480 = 1/48 unit a pixel. Pixel (600, 120)
        // therefore maps to world ((600 - 400) / 48, (120 - 240) / 48) = (4.17, -2.5).
        Camera camera = Place("Main Camera", "MainCamera", 0, 0, -10).AddComponent<Camera>();
        camera.orthographicSize = 5;
        camera.pixelWidth = Width;
        camera.pixelHeight = Height;

        // State and the tests find this object with GameObject.Find("Game Manager"), which only
        // sees active objects, so it must keep this name and stay active.
        GameObject manager = new GameObject("Game Manager");
        GameStart game = manager.AddComponent<GameStart>();
        ScoreManager score = manager.AddComponent<ScoreManager>();
        manager.AddComponent<DeathManager>();
        TitleScreen title = manager.AddComponent<TitleScreen>();

        // x 29.34 is far right of the view, which spans x -8.33 to 8.33 (400 / 48). The alpha of 0
        // set below makes State report the ninja as hidden.
        GameObject ninja = Place("Char_Player_Ninja V2", "Player", 29.34f, 1.33f, -4.86f);
        ninja.AddComponent<Animator>();
        ninja.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        ninja.AddComponent<BoxCollider2D>();
        MovementCoroutine movement = ninja.AddComponent<MovementCoroutine>();
        DirectionControlScript direction = ninja.AddComponent<DirectionControlScript>();

        // The background's front face stands at the ninja's depth and covers the view.
        GameObject wall = Place("wall", "Untagged", 0, 0, -4.36f);
        // The view is 800 / 48 = 16.7 by 10 units, so this 17 by 10.5 face catches every on-screen
        // tap. A tap at (-300, -300) maps to (-14.6, -11.25) and hits nothing.
        wall.AddComponent<BoxCollider>().size = new Vector3(17, 10.5f, 1);
        ClickSetPosition click = wall.AddComponent<ClickSetPosition>();
        // While disabled it gets neither Start nor Update from the frame.
        click.enabled = false;
        click.gameManager = manager;
        click.ninja = ninja;
        click.coroutineScript = movement;
        movement.wall = wall;
        direction.wall = wall;
        direction.ninja = ninja;

        GameObject environment = new GameObject("Environment");
        BoxMovement boxes = environment.AddComponent<BoxMovement>();
        boxes.gameManager = manager;
        // Set in the scene, so that the first circle waits for the first tick of the spawn countdown.
        boxes.isSpawn = true;
        // Both prefabs leave the scene when made, so FindGameObjectsWithTag counts only their
        // clones.
        boxes.whiteCircleNorthPrefab = Circle("CircleNorth");
        boxes.whiteCircleEastPrefab = Circle("CircleEast");
        // North points above the view, east points right of it; one of each crosses the ninja's dash point.
        boxes.spawnLocations = new GameObject[12];
        for (int i = 0; i < 6; i++)
        {
            // North points run x -5, -3, ... 5 at y 6, above the top edge at 5. East points run y
            // -4, -2.4, ... 4 at x 9, beyond the right edge at 8.33.
            boxes.spawnLocations[i] = Place("Spawn North " + i, "Untagged", -5 + 2 * i, 6, -4.86f);
            boxes.spawnLocations[i + 6] = Place("Spawn East " + i, "Untagged", 9, -4 + 1.6f * i, -4.86f);
        }
        // The south zone spans y -8 to -6, below the view, and the west zone spans x -11.5 to
        // -9.5, left of it. A circle leaving the view to the south or west overlaps one of them.
        DespawnZone("Despawn South", 0, -7, new Vector2(40, 2), environment);
        DespawnZone("Despawn West", -10.5f, 0, new Vector2(2, 30), environment);

        // Labels start inactive, and State marks them "hidden" until something activates them.
        score.scoreObject = Label("Score");
        score.hiscoreObject = Label("Hi Score");
        score.prevscoreObject = Label("Prev Score");
        title.title = new GameObject("Title");
        title.pressSpace = new GameObject("Press Space");

        game.ninja = ninja;
        game.environBackground = wall;
        game.speakerIcon_01 = new GameObject("Speaker Icon On");
        game.speakerIcon_02 = new GameObject("Speaker Icon Off");
        // Only the "on" icon shows at load.
        game.speakerIcon_02.SetActive(false);
        game.creditsButton = new GameObject("Credits Button");
        game.audioParent = new GameObject("Audio");
        game.audioObject_01 = Sound("Sound 01", game.audioParent);
        game.audioObject_02 = Sound("Sound 02", game.audioParent);
        game.music = Sound("Music", game.audioParent);
        // A playing source prints its clip's name, so each clip gets a name here.
        game.music.GetComponent<AudioSource>().clip = new AudioClip { name = "music" };
        game.glassSmash = new AudioClip { name = "glassSmash" };
        game.powerDown = new AudioClip { name = "powerDown" };
        game.lightsOff = new AudioClip { name = "lightsOff" };
        game.environWhite = new GameObject("Environment White");
        game.lightSwitch = new GameObject("Light Switch");
        game.lightSwitch.AddComponent<Animator>();
        game.lightSwitch.AddComponent<SpriteRenderer>();

        // The arrays are sized to four, the number of sides the respawn test expects charSpawn to
        // land on.
        CharRespawn respawn = new GameObject("Char Respawn").AddComponent<CharRespawn>();
        respawn.spawnLocation = new Vector3[4];
        respawn.dashLocation = new Vector3[4];
        respawn.ninja = ninja;
    }

    static GameObject Place(string name, string tag, float x, float y, float z)
    {
        GameObject placed = new GameObject(name) { tag = tag };
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    /// <summary>A circle prefab: the tagged parent moves, its child collider kills.</summary>
    static GameObject Circle(string tag)
    {
        // The parent is named after its tag. The child is attached while both sit at the origin,
        // so it stays on the parent's position. Because the child's collider is a trigger,
        // overlapping the ninja's plain collider counts as a trigger enter.
        GameObject circle = new GameObject(tag) { tag = tag };
        GameObject child = new GameObject("Circle") { tag = "BoxChild" };
        child.transform.parent = circle.transform;
        child.AddComponent<BoxCollider2D>().isTrigger = true;
        child.AddComponent<BoxKill>();
        // The circle leaves the scene's object list but stays usable as the original for
        // Instantiate.
        SceneManager.MakePrefab(circle);
        return circle;
    }

    static void DespawnZone(string name, float x, float y, Vector2 size, GameObject environment)
    {
        // Same depth as the ninja; the 2D overlap test only compares x and y.
        GameObject zone = Place(name, "Untagged", x, y, -4.86f);
        BoxCollider2D collider = zone.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = size;
        zone.AddComponent<DespawnZone>().environment = environment;
    }

    static GameObject Label(string name)
    {
        GameObject label = new GameObject(name);
        label.AddComponent<Text>();
        label.SetActive(false);
        return label;
    }

    static GameObject Sound(string name, GameObject parent)
    {
        GameObject sound = new GameObject(name);
        sound.transform.parent = parent.transform;
        sound.AddComponent<AudioSource>();
        return sound;
    }

    /// <summary>Carries out one typed command and tells what the player then sees.</summary>
    public static string Run(string line)
    {
        // Runs of spaces collapse, so "tap  600 120" still has three words. An empty line switches
        // on "" and gets the unknown-command reply.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "jump":
            case "cancel":
                // Released buttons are cleared at the end of the frame, so the release is seen for
                // exactly one frame.
                Input.buttonsUp.Add(words[0] == "jump" ? "Jump" : "Cancel");
                SceneManager.Frame(FrameTime);
                break;
            case "start":
                // Begins the countdown directly, without going through a button release.
                GameObject.Find("Game Manager").GetComponent<GameStart>().BeginCountDown();
                SceneManager.Frame(FrameTime);
                break;
            case "respawn":
                CharRespawn respawn = GameObject.Find("Char Respawn").GetComponent<CharRespawn>();
                respawn.CharSpawnLocation();
                // No frame runs here. The reply adds the chosen spawn point to the usual state.
                return State() + " spawn=" + Point(respawn.charSpawn);
            // The guard rejects a wrong word count or an unparsable number; such a line falls
            // through to the plain "tap" case below. Began and Ended each get their own frame,
            // since touches clear after every frame.
            case "tap" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) } };
                SceneManager.Frame(FrameTime);
                Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(x, y) } };
                SceneManager.Frame(FrameTime);
                break;
            case "wait" when words.Length == 2 && Number(words[1], out float seconds) && seconds >= 0:
                // Rounding to whole frames: "wait 0.3" runs 18, and "wait 0.005" rounds to 0 and
                // runs none. Negative seconds fail the guard and get "bad number".
                for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                {
                    SceneManager.Frame(FrameTime);
                }
                break;
            // Reached only when the guarded case above fails.
            case "tap":
            case "wait":
                return "bad number: " + line;
            default:
                return "unknown command: " + line + " (jump, cancel, start, tap X Y, wait S, respawn)";
        }
        return State();
    }

    static bool Number(string word, out float value)
    {
        // Invariant culture makes "0.5" parse the same under any locale; Float style also accepts
        // a sign and an exponent.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string Point(Vector3 point)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", point.x, point.y);
    }

    static string State()
    {
        GameObject manager = GameObject.Find("Game Manager");
        GameStart game = manager.GetComponent<GameStart>();
        TitleScreen title = manager.GetComponent<TitleScreen>();
        ScoreManager score = manager.GetComponent<ScoreManager>();
        // Each of these is listed by name in "shown" when its own active flag is set, whatever its
        // parent's state.
        GameObject[] things = { title.title, title.pressSpace, game.speakerIcon_01, game.speakerIcon_02, game.creditsButton, game.environWhite, game.lightSwitch };
        string shown = string.Join(", ", things.Where(thing => thing.activeSelf).Select(thing => thing.name));
        // Prefabs are out of the scene, so only live clones are counted.
        int circles = GameObject.FindGameObjectsWithTag("CircleNorth").Length + GameObject.FindGameObjectsWithTag("CircleEast").Length;
        // A positive x scale is reported as facing left, a negative one as facing right.
        return "shown: " + shown
            + " | switch " + (game.lightSwitch.GetComponent<Animator>().GetBool("isOn") ? "on" : "off")
            + " | run " + (game.isStart ? "live" : "not live") + (manager.GetComponent<DeathManager>().died ? ", died" : "")
            + " | ninja " + Point(game.ninja.transform.position) + (game.ninja.transform.localScale.x > 0 ? " facing left" : " facing right")
            + (game.ninja.GetComponent<SpriteRenderer>().color.a > 0 ? "" : " hidden")
            + " |" + Label(score.scoreObject) + Label(score.hiscoreObject) + Label(score.prevscoreObject)
            + " | circles " + circles
            + " | music " + (game.music.GetComponent<AudioSource>().isPlaying ? "on" : "off");
    }

    static string Label(GameObject label)
    {
        // Gives one label as its name, "hidden" when inactive, and its quoted text.
        return " " + label.name + (label.activeSelf ? " \"" : " hidden \"") + label.GetComponent<Text>().text + "\"";
    }
}
