// The start: does Unity's part. Builds the scene, runs the player loop and reads the player's input.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared static state for the console loop and the tests: Build fills Level, Enemy, Player and
/// Buildings, and Wait moves the PlayerLoop on by whole frames.
/// </summary>
public static class Game
{
    /// <summary>
    /// Each simulated frame lasts 0.02 s, so one second is 50 frames.
    /// </summary>
    public const float Frame = 0.02f;
    public static LevelManager Level;
    public static BADUFOController Enemy;
    public static UFOController Player;
    public static Building[] Buildings;

    public static void Main()
    {
        Build();
        // The first pass has an empty line, which matches no command, so the state after Build is
        // printed before any input is read; the loop ends when input ends and ReadLine gives null.
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            var words = line.Split(' ');
            switch (words[0])
            {
                case "touch": Touch(); break;
                case "click": Click(float.Parse(words[1]), float.Parse(words[2])); break;
                case "wait": Wait(float.Parse(words[1])); break;
            }
            Console.WriteLine($"t={Time.time:0.00} enemy {Enemy.transform.position} player {Player.transform.position} "
                + string.Concat(Buildings.Select(b => b.Integrity ? "up " : "down ")) + $"slider {Level.sld.value:0.00} title {Level.title.activeSelf} gameover {Level.gameover.activeSelf}");
        }
    }

    // Builds a new scene and runs its first frame.
    public static void Build()
    {
        // NewScene drops objects and pending coroutines but leaves Time.time alone, so the clock
        // keeps counting across builds.
        PlayerLoop.NewScene();
        Level = new GameObject("LevelManager").AddComponent<LevelManager>();
        Level.sld = new GameObject("Slider").AddComponent<Slider>();
        Level.uii = new GameObject("UI");
        Level.title = new GameObject("Title");
        Level.gameover = new GameObject("GameOver");
        Level.touch = new GameObject("Touch");
        // The camera's height becomes the ray origin's y in ScreenPointToRay, and it must be at or
        // above a collider's top for that collider to be hit.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 100, 0);
        Level.BadUfo = Enemy = WithAudio<BADUFOController>("BadUFO", new Vector3(0, 12.88f, -20));
        Level.YoUfo = Player = WithAudio<UFOController>("UFO", new Vector3(0, 12.88f, 0));
        Enemy.speed = 5;
        Player.speed = 15;
        Enemy.alienVoice = new() { Clip("alien 1"), Clip("alien 2") };
        Buildings = new[] { NewBuilding("Tower", -10, 0), NewBuilding("Hall", 0, 10), NewBuilding("Bank", 10, 0) };
        Level.Buildings = Buildings.Length;
        Enemy.Targets = Buildings.Select(b => b.transform).ToList();
        Enemy.scrTargets = Buildings.ToList();
        // This one frame runs every Start before any command is taken.
        Wait(Frame);
    }

    static T WithAudio<T>(string name, Vector3 position) where T : MonoBehaviour, new()
    {
        var thing = new GameObject(name);
        thing.transform.position = position;
        thing.AddComponent<AudioSource>();
        return thing.AddComponent<T>();
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Building NewBuilding(string name, float x, float z)
    {
        var building = WithAudio<Building>(name, new Vector3(x, 0, z));
        building.lvlMng = Level;
        building.destruction = Clip("destruction");
        building.reconstruction = Clip("reconstruction");
        building.fire = Part("Fire", building).AddComponent<ParticleSystem>();
        building.BldGood = Part("BldGood", building);
        building.BldBad = Part("BldBad", building);
        // Both models take clicks, so that a ruined building can be chosen too.
        building.BldGood.AddComponent<BoxCollider>().size = new Vector3(6, 10, 6);
        // The ruined box's top sits at y 2 and the whole model's at y 5, so while both are active
        // a straight-down click hits BldGood.
        building.BldBad.AddComponent<BoxCollider>().size = new Vector3(6, 4, 6);
        // The animator, AnimationStatus and RebuildClip all sit on BldBad, because RebuildClip
        // fetches the other two with GetComponent on its own object.
        building.bld_animator = building.BldBad.AddComponent<Animator>();
        var status = building.BldBad.AddComponent<AnimationStatus>();
        status.bd = building;
        status.BldGood = building.BldGood;
        building.BldBad.AddComponent<RebuildClip>();
        return building;
    }

    static GameObject Part(string name, Building building)
    {
        var part = new GameObject(name);
        // Stub transforms have no local offsets, so the part's position is copied from the
        // building rather than derived from the parent.
        part.transform.parent = building.transform;
        part.transform.position = building.transform.position;
        return part;
    }

    // The title's touch-to-start button.
    public static void Touch()
    {
        // Touch does nothing unless the touch object is active.
        if (Level.touch.activeSelf)
        {
            Level.Comenzar();
        }
    }

    // Holds the mouse on screen point (x, y) for a frame.
    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseHeld = true;
        Wait(Frame);
        Input.mouseHeld = false;
    }

    public static void Wait(float seconds)
    {
        // Seconds are rounded to whole frames: Wait(1) runs 50 frames, and Wait(0.01) runs none
        // because 0.5 rounds to the even 0. Zero or negative seconds run no frame.
        for (int frames = (int)MathF.Round(seconds / Frame); frames > 0; frames--)
        {
            PlayerLoop.Frame(Frame);
        }
    }
}

// The ruined model's rebuild clip, played when "Destruido" turns false: its events Frame1, and Frame0 a second later.
public class RebuildClip : MonoBehaviour
{
    /// <summary>
    /// The Destruido value seen on the previous Update, kept so that the change from true to false
    /// can be found.
    /// </summary>
    bool destroyed;

    void Update()
    {
        bool now = GetComponent<Animator>().GetBool("Destruido");
        // The clip starts only on a step from true to false. That step is seen only on a frame
        // when BldBad is active, since inactive objects get no Update.
        if (destroyed && !now)
        {
            StartCoroutine(Play(GetComponent<AnimationStatus>()));
        }
        destroyed = now;
    }

    IEnumerator Play(AnimationStatus status)
    {
        // Frame1 runs inside this Update, because StartCoroutine resumes the routine at once.
        // Frame0 runs after the Updates of the first frame whose Time.time has reached one second
        // later.
        status.Frame1();
        yield return new WaitForSeconds(1f);
        status.Frame0();
    }
}
