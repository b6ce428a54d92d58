// The player: it does the engine's part for the game's scripts. It holds the build's scene list, builds
// each scene in code as its scene file would, runs frames, and turns typed commands into input, clicks
// and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Each frame adds Step times timeScale to Time.time, and "wait S" runs S/Step frames rounded,
    /// so "wait 1" is 50 frames and "wait 3.1" is 155.
    /// </summary>
    const float Step = 0.02f; // one frame
    /// <summary>
    /// Printed for any line whose command word, word count or numbers do not fit, after which the
    /// line still ends with Show.
    /// </summary>
    const string Commands = "commands: mouse X Y, escape, wait S, click NAME, rain NAME, land NAME ON";
    /// <summary>
    /// Word counts including the command word; "land Square1 Platform" has 3 words and "rain
    /// Square2" has 2, and any other count is rejected.
    /// </summary>
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        { "mouse", 3 }, { "escape", 1 }, { "wait", 2 }, { "click", 2 }, { "rain", 2 }, { "land", 3 }
    };

    /// <summary>
    /// Every object of the current scene in creation order, hidden ones too; Show prints in this
    /// order and Find takes the first visible match.
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Filled by the scene builders and cleared on every load; clicking an object with no entry
    /// still runs a frame, just without an event.
    /// </summary>
    Dictionary<GameObject, Action> onClick = new Dictionary<GameObject, Action>();
    /// <summary>
    /// Cleared on load, so the new scene's scripts get Start again.
    /// </summary>
    HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    TextWriter output;

    public static void Main()
    {
        new Player(Console.Out).Run(Console.In);
    }

    // A new run: time runs and nothing is stored yet.
    public Player(TextWriter output)
    {
        // Time, PlayerPrefs, Application and SceneManager are static, so every value one run
        // leaves behind would carry into the next Player unless it is set again here; Load(0) then
        // builds the title screen.
        this.output = output;
        Time.time = 0f;
        Time.timeScale = 1f;
        PlayerPrefs.floats.Clear();
        Application.hasQuit = false;
        SceneManager.sceneNames = new[] { "TitleScreen", "GameScreen" };
        Load(0);
    }

    public void Run(TextReader input)
    {
        string line;
        // hasQuit is tested before each read, so once a script quits, the remaining lines are
        // never read.
        while (!Application.hasQuit && (line = input.ReadLine()) != null)
        {
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Show();
        }
        if (Application.hasQuit)
        {
            output.WriteLine("The player has quit.");
        }
    }

    // The object of that name that is on screen, or null.
    public GameObject Find(string name)
    {
        return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    void Command(string[] words)
    {
        // Parsed with the invariant culture so "0.1" reads the same everywhere; a word that is not
        // a number becomes NaN, which only mouse and wait reject, because click, rain and land
        // take names.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        if (words.Length == 0 || !Lengths.TryGetValue(words[0], out int length) || words.Length != length
            || (words[0] == "mouse" || words[0] == "wait") && numbers.Any(float.IsNaN))
        {
            output.WriteLine(Commands);
        }
        else if (words[0] == "mouse")
        {
            // The pointer is given in pixels, and a frame runs so that scripts see it in Update.
            Input.mousePosition = new Vector3(numbers[0], numbers[1], 0f);
            Frame();
        }
        else if (words[0] == "escape")
        {
            Input.keyDown = KeyCode.Escape;
            Frame();
            // Cleared after the frame, so GetKeyDown(Escape) is true in that one frame only.
            Input.keyDown = KeyCode.None;
        }
        else if (words[0] == "wait")
        {
            // A wait of zero, a negative wait or one under half a frame runs no frames.
            for (int i = 0; i < Math.Round(numbers[0] / Step); i++)
            {
                Frame();
            }
        }
        else if (words[0] == "click")
        {
            // A missing name prints a message, but an empty frame still runs.
            GameObject button = Named(words[1]);
            Frame(button != null && onClick.ContainsKey(button) ? onClick[button] : null);
        }
        else
        {
            // For rain the source is always the Rain object and the named object is the target;
            // for land the source is words[1], and the last word is the target in both shapes.
            GameObject source = Named(words[0] == "rain" ? "Rain" : words[1]);
            GameObject target = Named(words[words.Length - 1]);
            if (source != null && target != null)
            {
                string message = words[0] == "rain" ? "OnParticleCollision" : "OnCollisionEnter";
                // Rain passes the hit object itself, while land wraps its target in a Collision; a
                // missing source or target prints a message and runs no frame.
                object hit = words[0] == "rain" ? target : new Collision { gameObject = target };
                Frame(() => Send(source, message, hit));
            }
        }
    }

    // The object on screen, or null and says so.
    GameObject Named(string name)
    {
        GameObject found = Find(name);
        if (found == null)
        {
            output.WriteLine(name + " is not on screen");
        }
        return found;
    }

    // One frame: Start once before an enabled script's first Update, then the frame's clicks and
    // collisions, then Update, then the scene asked for.
    void Frame(Action events = null)
    {
        // With timeScale 0 deltaTime is 0, so time stands still while Update keeps running.
        Time.deltaTime = Step * Time.timeScale;
        Time.time += Time.deltaTime;
        // Listed once, so scripts added during this frame wait for the next one.
        List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).ToList();
        foreach (MonoBehaviour script in scripts.Where(Running))
        {
            if (started.Add(script))
            {
                Call(script, "Start");
            }
        }
        events?.Invoke();
        foreach (MonoBehaviour script in scripts.Where(Running))
        {
            // Running is checked again, so a script disabled during Start or the events skips
            // Update; one that turned on during the events gets Start in the next frame before any
            // Update.
            if (started.Contains(script))
            {
                Call(script, "Update");
            }
        }
        // The load waits until every Update has run on the old scene.
        if (SceneManager.loadIndex >= 0)
        {
            Load(SceneManager.loadIndex);
        }
    }

    /// <summary>
    /// Disabled scripts and scripts on hidden objects, or on children of hidden objects, get
    /// neither Start nor Update.
    /// </summary>
    static bool Running(MonoBehaviour script)
    {
        return script.enabled && script.gameObject.activeInHierarchy;
    }

    static void Call(MonoBehaviour script, string message, params object[] args)
    {
        // Looked up by name, public or not, as Unity does; a script without the method is skipped.
        MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(script, args);
    }

    static void Send(GameObject target, string message, object arg)
    {
        // Every script on the object gets the message, enabled or not.
        foreach (MonoBehaviour script in target.components)
        {
            Call(script, message, arg);
        }
    }

    void Show()
    {
        output.WriteLine(SceneManager.sceneNames[SceneManager.activeIndex]);
        foreach (GameObject o in objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Transform parent = o.transform.parent;
            // One line per visible object, such as "  Umbrella (0.00, 2.00)", with the text in
            // quotes if it has one and "in" and its parent's name if it has a parent.
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.00}, {2:0.00}){3}{4}", o.name,
                o.transform.position.x, o.transform.position.y, text == null ? "" : " \"" + text.text + "\"",
                parent == null ? "" : " in " + parent.gameObject.name));
        }
    }

    // In place of every object of the old scene.
    void Load(int buildIndex)
    {
        // Reset first so the request is not taken up again after the next frame; any index other
        // than 0 builds the game screen.
        SceneManager.loadIndex = -1;
        SceneManager.activeIndex = buildIndex;
        objects.Clear();
        onClick.Clear();
        started.Clear();
        if (buildIndex == 0)
        {
            TitleScreen();
        }
        else
        {
            GameScreen();
        }
    }

    GameObject Add(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0f);
        // Set directly rather than through SetParent, so x and y become the offset from the
        // parent: a child added at (0, -1) under a screen at (0, 0) stands at (0, -1).
        o.transform.parent = parent == null ? null : parent.transform;
        objects.Add(o);
        return o;
    }

    T Add<T>(string name, float x, float y, GameObject parent = null) where T : MonoBehaviour, new()
    {
        return Add(name, x, y, parent).AddComponent<T>();
    }

    HighScoreTextScript HighScoreText(float y)
    {
        // The Text is added so that Show prints its text.
        GameObject o = Add("HighScoreText", 0f, y);
        o.AddComponent<Text>();
        return o.AddComponent<HighScoreTextScript>();
    }

    void TitleScreen()
    {
        // The play button gets the GameManager; the high score shows at y 2.
        GameManager gameManager = Add<GameManager>("GameManager", 0f, 0f);
        PlayButtonScript play = Add<PlayButtonScript>("PlayButton", 0f, 0f);
        play.gameManager = gameManager;
        onClick[play.gameObject] = play.PlayButtonClicked;
        ExitButtonScript exit = Add<ExitButtonScript>("ExitButton", 0f, -1f);
        onClick[exit.gameObject] = exit.ExitButton;
        HighScoreText(2f);
    }

    void GameScreen()
    {
        // Adding a Camera makes it Camera.main; at 800 by 600 with orthographicSize 5 the view is
        // 10 units tall and 13.33 wide, so pixel (600, 450) maps to x 3.33, y 2.5.
        Camera camera = Add<Camera>("Main Camera", 0f, 0f);
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.pixelWidth = 800;
        camera.pixelHeight = 600;
        UmbrellaController umbrella = Add<UmbrellaController>("Umbrella", 0f, 2f);
        Add("Platform", 0f, -4f).tag = "Platform";
        for (int i = 1; i <= 3; i++)
        {
            // Squares stand at y -1, -2 and -3.
            Square square = Add<Square>("Square" + i, 0f, -i);
            square.gameObject.tag = "Square";
        }

        GameObject pauseScreen = Add("PauseGameScreen", 0f, 0f);
        GameObject gameOverScreen = Add("GameOverScreen", 0f, 0f);
        GameController rain = Add<GameController>("Rain", 0f, 5f);
        rain.umbrellaController = umbrella;
        rain.gameOverScreen = gameOverScreen;

        GameObject stopwatchText = Add("StopwatchText", 0f, 4.5f);
        StopWatchScript stopwatch = stopwatchText.AddComponent<StopWatchScript>();
        stopwatch.stopwatchText = stopwatchText.AddComponent<Text>();
        stopwatch.gameOverScreen = gameOverScreen;

        PauseGameScript pause = Add<PauseGameScript>("PauseGame", 0f, 0f);
        rain.pauseGameScript = pause;
        pause.pauseGameScreen = pauseScreen;
        pause.gameOverScreen = gameOverScreen;
        pause.umbrella = umbrella.gameObject;
        pause.stopwatchScript = stopwatch;
        pause.highScoreTextScript = HighScoreText(4f);

        ResumeButtonScript resume = Add<ResumeButtonScript>("ResumeButton", 0f, 0f, pauseScreen);
        resume.pauseGameScreen = pauseScreen;
        resume.umbrellaController = umbrella;
        resume.stopwatchScript = stopwatch;
        onClick[resume.gameObject] = resume.ResumeButton;
        PlayAgainButton playAgain = Add<PlayAgainButton>("PlayAgainButton", 0f, 0f, gameOverScreen);
        onClick[playAgain.gameObject] = playAgain.RestartGame;
        // Both screens get a button of the same name, and Find returns the first visible one, so
        // "click BackToTitleButton" reaches whichever screen shows; hiding a screen hides its
        // children through activeInHierarchy.
        foreach (GameObject screen in new[] { pauseScreen, gameOverScreen })
        {
            HomeScreenScript home = Add<HomeScreenScript>("BackToTitleButton", 0f, -1f, screen);
            onClick[home.gameObject] = home.BackToTitleButton;
            screen.SetActive(false);
        }
    }
}
