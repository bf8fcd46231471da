/*
 * Drives the game from text commands. The static constructor hooks scene loading to Scenes.Build.
 * Start quits any running game and loads a scene. Do splits a line into words, acts on the named
 * objects that Scenes recorded, and returns the text to print. Most commands set a field, click a
 * button or send a Unity message, and print nothing; show prints the visible texts and sprites,
 * the audio sources and the camera. Failed lookups and bad arguments become one-line messages
 * instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game and carries out the commands of the player, of the menu
/// screens that are not part of this project, and of the physics.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame at 60 frames a second, the time passed to each Engine.Step call here.
    /// </summary>
    const float Frame = 1f / 60f;

    static Host()
    {
        // Each scene load builds that scene's objects by build index, so LoadScene alone fills the
        // splash, menu or game; any other index builds nothing.
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.buildIndex);
    }

    /// <summary>Closes any running game and starts again at scene N (0: the splash).</summary>
    public static void Start(int scene = 0)
    {
        Engine.Quit();
        Load(scene);
    }

    // The scene is built at the end of one frame, and started in the next.
    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>Carries out one command and gives back what it prints.</summary>
    public static string Do(string line)
    {
        // Words are split on single spaces with empty entries dropped, so "wait  2" still has two
        // words; an empty or blank line prints nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        // Commands that end with break fall through to the final empty result; only click, show
        // and unknown commands print their own text.
        try
        {
            switch (words[0])
            {
                case "wait": Engine.Run(Number(words, 1)); break;
                case "click": return Click(words[1]);
                case "slide": Shown(words[1]).GetComponent<Slider>().value = Number(words, 2); break;
                case "tap": Pointer(0f, 0f, 0f, 0f); break;
                case "drag": Pointer(0f, 0f, Number(words, 1), Number(words, 2)); break;
                // The gear is truncated toward zero, so "gear 2.9" sets 2; Need turns a missing
                // GameUI into a message.
                case "gear": Need(GameUI.instance, "GameUI").gear = (int)Number(words, 1); break;
                case "open": Scenes.Find(words[1]).SetActive(true); break;
                case "close": Scenes.Find(words[1]).SetActive(false); break;
                case "mode": GameMode.gameModes = (int)Number(words, 1); break;
                case "level": Need(PersistentData.instance, "PersistentData").selectedLevel = (int)Number(words, 1); break;
                case "scene": Load((int)Number(words, 1)); break;
                // The velocity is the car's forward direction times the number: unrotated, "speed
                // 5" gives (0, 0, 5).
                case "speed": Car().velocity = Car().transform.rotation * Vector3.forward * Number(words, 1); break;
                // Stops the car, then puts both trigger points inside the bay, whose Finish tag
                // makes each ParkTrigger set its isColliding.
                case "park": Car().velocity = Vector3.zero; Bay("OnTriggerEnter"); break;
                case "leave": Bay("OnTriggerExit"); break;
                // This works only while ParkArrow is active; the car's collider is passed as the
                // one entering.
                case "arrow": Shown("ParkArrow").SendMessage("OnTriggerEnter", Car().GetComponent<Collider>()); break;
                case "hit": Car().gameObject.SendMessage("OnCollisionEnter", new Collision(Scenes.Find("Obstacle"))); break;
                case "show": return Show();
                default: return "unknown command: " + line + "\n";
            }
        }
        catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is IndexOutOfRangeException)
        {
            // A KeyNotFoundException already carries a readable text such as "no Car in this
            // scene". A missing word or a non-number gives "bad arguments": "wait" alone fails on
            // words[1] and prints "bad arguments: wait". Other exceptions are not caught.
            return (e is KeyNotFoundException ? e.Message : "bad arguments: " + line) + "\n";
        }
        return string.Empty;
    }

    /// <summary>
    /// Parsed with the invariant culture, so a decimal point is expected whatever the system
    /// locale.
    /// </summary>
    static float Number(string[] words, int index) => float.Parse(words[index], CultureInfo.InvariantCulture);

    /// <summary>
    /// Uses Unity's object truth test, so a destroyed instance counts as missing, as null does.
    /// </summary>
    static T Need<T>(T instance, string name) where T : UnityEngine.Object =>
        instance ? instance : throw new KeyNotFoundException("no " + name + " in this scene");

    /// <summary>
    /// Takes the newest active object of that name. If none is active, Scenes.Find throws "no X in
    /// this scene" when none exists at all; otherwise the message says the object is not shown.
    /// </summary>
    static GameObject Shown(string name) =>
        Scenes.All.LastOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new KeyNotFoundException(Scenes.Find(name).name + " is not shown");

    static string Click(string name)
    {
        Button button = Shown(name).GetComponent<Button>() ?? throw new KeyNotFoundException(name + " is not a button");
        // A disabled button prints a note, and its listeners are not called.
        if (!button.interactable)
        {
            return name + " is not interactable\n";
        }
        button.onClick.Invoke();
        return string.Empty;
    }

    // Pressed at (x, y), moved by (dx, dy), released: a frame for each.
    static void Pointer(float x, float y, float dx, float dy)
    {
        // "tap" passes zero offsets, so press, hold and release all happen at (0, 0); "drag 30 10"
        // presses at (0, 0), moves to (30, 10) and releases there.
        Engine.Pointer(true, x, y);
        Engine.Step(Frame);
        Engine.Pointer(true, x + dx, y + dy);
        Engine.Step(Frame);
        Engine.Pointer(false, x + dx, y + dy);
        Engine.Step(Frame);
    }

    static Rigidbody Car() => Scenes.Find("Car").GetComponent<Rigidbody>();

    // Both trigger points of the car enter or leave the bay.
    static void Bay(string message)
    {
        // The bay's collider is the one ParkTrigger checks for the Finish tag.
        Collider bay = Scenes.Find("Bay").GetComponent<Collider>();
        Scenes.Find("TriggerFront").SendMessage(message, bay);
        Scenes.Find("TriggerBack").SendMessage(message, bay);
    }

    static string Show()
    {
        var text = new StringBuilder();
        // Only objects active in the hierarchy are listed, in creation order: one line for a Text
        // and another for an Image's sprite.
        foreach (GameObject go in Scenes.All.Where(o => o.activeInHierarchy))
        {
            Text label = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (label != null)
            {
                text.AppendLine(go.name + ": " + label.text);
            }
            if (image != null && image.sprite != null)
            {
                text.AppendLine(go.name + ": " + image.sprite.name);
            }
        }
        // Sound lines appear only while a live SoundManager exists, as in "music source:
        // clip=menuMusic volume=0.50 playing=True".
        SoundManager sound = SoundManager.instance;
        if (sound)
        {
            foreach (var (name, source) in new[] { ("sfx", sound.sfxAudioSource), ("music", sound.musicSource), ("game", sound.gameSoundSource) })
            {
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} source: clip={1} volume={2:0.00} playing={3}",
                    name, source.clip == null ? "none" : source.clip.name, source.volume, source.isPlaying));
            }
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "listener volume={0:0.00}", AudioListener.volume));
        }
        // With the scenes Scenes builds, only the game scene has a CameraController, so only it
        // prints a camera line.
        CameraController camera = UnityEngine.Object.FindObjectOfType<CameraController>();
        if (camera)
        {
            text.AppendLine("camera: " + camera.transform.position);
        }
        return text.ToString();
    }
}
