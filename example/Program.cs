// Plays the Unity engine's part for the scripts in src/: builds the menu scene and the game scene in
// code and runs one frame of 0.1 s for each line read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives the game one frame per input line. Each line names the keys held during that frame, plus
// any "click X" or "touch X" events, and the printed reply is a one-line status of the menu or
// game scene. Game owns the scene in play: it starts with the menu and swaps to the game scene
// when a script asks for build index 1. It also keeps a table of clickable buttons, and a press
// only goes through while that button's visibility check holds. Reading stops at end of input or
// after a frame reports "quit".
var game = new Game();
string line;
while ((line = Console.ReadLine()) != null)
{
    var shown = game.Frame(line);
    Console.WriteLine(shown);
    if (shown == "quit") break;
}

public class Game
{
    menuControl menu;
    AJControl aj;
    GameObject player;
    Animator anim;
    string state = "idle";
    /// <summary>
    /// Maps each button name to a check of whether it can be clicked now and the action a click
    /// runs; LoadGame rebuilds it, so only Yes and No remain in the game scene.
    /// </summary>
    Dictionary<string, (Func<bool> shown, Action press)> clicks;
    Dictionary<string, GameObject> obstacles = new Dictionary<string, GameObject>();

    public Game()
    {
        menu = Add<menuControl>("menu");
        menu.start = Add<Button>("Start");
        menu.options = Add<Button>("Options");
        menu.exit = Add<Button>("Exit");
        menu.back = Add<Button>("Back");
        menu.mute = Add<Button>("Mute");
        menu.optionsMenu = Add<Canvas>("optionsMenu");
        menu.howtoplayMenu = Add<Canvas>("howtoplayMenu");
        menu.creaditsMenu = Add<Canvas>("creaditsMenu");
        menu.exitMenu = Add<Canvas>("exitMenu");
        menu.muteText = Add<Text>("muteText");
        // Mute, HowToPlay, Credits and Back share this check because they sit on the options
        // canvas.
        Func<bool> optionsShown = () => menu.optionsMenu.enabled;
        clicks = new Dictionary<string, (Func<bool>, Action)>
        {
            // Main buttons count as shown while enabled; Back also answers from the how-to-play
            // and credits pages, and Yes and No answer only while the exit prompt is up.
            ["Start"] = (() => menu.start.enabled, menu.StartGame),
            ["Options"] = (() => menu.options.enabled, menu.OptionsPress),
            ["Exit"] = (() => menu.exit.enabled, menu.exitPress),
            ["Mute"] = (optionsShown, menu.MutePress),
            ["HowToPlay"] = (optionsShown, menu.HowtoPlayPress),
            ["Credits"] = (optionsShown, menu.CreaditsPress),
            ["Back"] = (() => optionsShown() || menu.howtoplayMenu.enabled || menu.creaditsMenu.enabled, menu.BackPress),
            ["Yes"] = (() => menu.exitMenu.enabled, menu.YesExit),
            ["No"] = (() => menu.exitMenu.enabled, menu.NoExit),
        };
        // Runs Start once on each behaviour now in the scene, before the first frame.
        MonoBehaviour.StartAll();
    }

    void LoadGame()
    {
        // Drops the menu objects so later frames start, update and search only the game scene; the
        // null menu makes Frame print the game status line.
        GameObject.all.Clear();
        menu = null;
        // Frame passes this object as the collision on every touch, and its position is what the
        // status line prints.
        player = new GameObject("player") { tag = "AJColider" };
        var character = new GameObject("AJ");
        anim = character.AddComponent<Animator>();
        aj = character.AddComponent<AJControl>();
        aj.pauseMenu = Add<Canvas>("pauseMenu");
        aj.cam = Add<Camera>("camera");
        aj.effects = Add<AudioSource>("effects");
        aj.ouch = new AudioClip { name = "ouch" };
        aj.tripsound = new AudioClip { name = "tripsound" };
        // Touch names map to these objects; Frame sends OnCollisionEnter to every component on the
        // named one.
        obstacles["hit"] = Add<hitControl>("hit").gameObject;
        obstacles["trip"] = Add<tripControl>("trip").gameObject;
        obstacles["kitchen"] = Add<KitchenControl>("kitchen").gameObject;
        clicks = new Dictionary<string, (Func<bool>, Action)>
        {
            ["Yes"] = (() => aj.pauseMenu.enabled, aj.yesPress),
            ["No"] = (() => aj.pauseMenu.enabled, aj.noPress),
        };
        MonoBehaviour.StartAll();
        // Starts the animator in the state kept by Step, which is "idle" on the first load.
        anim.Play(state);
    }

    /// <summary>
    /// Creates a named GameObject, which registers itself in GameObject.all, and attaches one new
    /// component of type T.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>Runs one frame with the keys, clicks and touches of the line and returns what it shows.</summary>
    public string Frame(string line)
    {
        var keys = new List<KeyCode>();
        var events = new List<(string verb, string name)>();
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (var i = 0; i < words.Length; i++)
        {
            // Key names must match a KeyCode member exactly, case included; click and touch take
            // the next word as their target, and a trailing click or touch with nothing after it
            // falls through to the unknown-word message.
            if (Enum.IsDefined(typeof(KeyCode), words[i])) keys.Add(Enum.Parse<KeyCode>(words[i]));
            else if ((words[i] == "click" || words[i] == "touch") && i + 1 < words.Length) events.Add((words[i], words[++i]));
            else Console.Error.WriteLine("unknown word: " + words[i]);
        }
        // Replaces last frame's held set, so a key counts as down only in the first line that
        // holds it and as up in the first line without it; an empty line releases every key.
        Input.Hold(keys);
        // Counts clips played before this frame so the status lists only new ones; in the menu
        // scene aj is null and the count is 0.
        var playedBefore = aj?.effects.played.Count ?? 0;
        foreach (var (verb, name) in events)
        {
            if (verb == "click" && clicks.TryGetValue(name, out var click))
            {
                // A click whose check fails, such as Start while the exit prompt has disabled it,
                // is dropped silently.
                if (click.shown()) click.press();
            }
            else if (verb == "touch" && obstacles.TryGetValue(name, out var obstacle))
                obstacle.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
            else Console.Error.WriteLine($"unknown word: {verb} {name}");
        }
        // Events are applied before the update, so behaviours see this frame's clicks and
        // collisions in their Update.
        MonoBehaviour.UpdateAll(0.1f);
        // Step runs after Update, so the state it picks is what the scripts read in the next
        // frame.
        if (anim != null) Step();
        // Checked before the scene load, so Yes on a prompt ends the run at once.
        if (Application.quitAsked) return "quit";
        if (SceneManager.sceneAsked == 1)
        {
            // Cleared before loading so the request acts only once; the new scene's status is
            // returned in this same frame.
            SceneManager.sceneAsked = -1;
            LoadGame();
        }
        if (menu != null)
            return $"menu optionsMenu={menu.optionsMenu.enabled} howtoplayMenu={menu.howtoplayMenu.enabled} creaditsMenu={menu.creaditsMenu.enabled} exitMenu={menu.exitMenu.enabled} start={menu.start.enabled} options={menu.options.enabled} exit={menu.exit.enabled} muteText={menu.muteText.text} volume={Number(AudioListener.volume)}";
        // Only clips played since playedBefore, comma-joined in order, for example
        // "ouch,tripsound", or empty if none.
        var played = string.Join(",", aj.effects.played.Skip(playedBefore).Select(c => c.name));
        return $"game Walk={anim.GetBool("Walk")} Run={anim.GetBool("Run")} MoveBack={anim.GetBool("MoveBack")} TurnLeft={anim.GetBool("TurnLeft")} TurnRight={anim.GetBool("TurnRight")} state={state} pauseMenu={aj.pauseMenu.enabled} cam={Vector(aj.cam.transform.eulerAngles)} player={Vector(player.transform.position)} played={played}";
    }

    /// <summary>The animator controller's step, played here since its asset is not written.</summary>
    void Step()
    {
        // Hit wins over Trip when both are set; each trigger is cleared as it is taken so it acts
        // for one step, and with neither set the state follows MoveBack.
        if (anim.GetBool("Hit"))
        {
            anim.ResetTrigger(AJControl.hitHash);
            state = "hitEffect";
        }
        else if (anim.GetBool("Trip"))
        {
            anim.ResetTrigger(AJControl.tripHash);
            state = "trip";
        }
        else state = anim.GetBool("MoveBack") ? "backWords" : "idle";
        anim.Play(state);
    }

    /// <summary>
    /// Up to two decimals with a dot in any culture, trailing zeros dropped: -2f gives "-2" and
    /// 0.30000001f gives "0.3".
    /// </summary>
    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    static string Vector(Vector3 v) => $"({Number(v.x)},{Number(v.y)},{Number(v.z)})";
}
