/*
 * Builds the gameplay scene in code, hands its objects to a GamePlay component and then drives
 * that component from console commands. BuildScene creates every object GamePlay reads, activates
 * the holder so OnEnable runs, then runs one frame so Start runs. Main copies level, car and the
 * boolcar1 flag from the arguments into MainMenu's statics before the first build. It hooks scene
 * loads so that index 2 is rebuilt and any other index ends the loop. Each pass prints one status
 * line, then reads one command: wait, slider, pref, or the name of a GamePlay method.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's and the player's part for the gameplay scene (build index 2).
public class Program {
    /// <summary>
    /// Seconds per frame for the wait command: "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    const float Step = 0.02f;

    /// <summary>
    /// Created inactive, so a behaviour added now gets no OnEnable until SetActive(true). For the
    /// holder, that delay lets every field be filled first.
    /// </summary>
    static GameObject Make(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        return o;
    }
    static GameObject Point(string name, float x, float z)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }
    /// <summary>
    /// Tags the object so tag lookups find it and adds a renderer of type T. It also gets a
    /// Civillian_Move with speed 2 and a target at x = 40 on the same z, while the civilian itself
    /// starts at x = 0.
    /// </summary>
    static GameObject Civilian<T>(string tag, float z) where T : Component, new()
    {
        var o = Point(tag, 0, z);
        o.tag = tag;
        o.AddComponent<T>();
        var move = o.AddComponent<Civillian_Move>();
        move.speed = 2;
        move.target = Point(tag + " target", 40, z).transform;
        return o;
    }

    // Builds the gameplay scene as the engine loads it and runs its first frame.
    public static GamePlay BuildScene()
    {
        new GameObject("Player").tag = "Player";
        var holder = Make("GamePlay");
        var game = holder.AddComponent<GamePlay>();
        // Twelve markers at x = 10, 20 … 120; element 0 is "Position 1".
        game.playerPosition = Enumerable.Range(1, 12).Select(i => Point("Position " + i, i * 10, 0)).ToArray();
        game.CarsToEnable = Enumerable.Range(1, 3).Select(i => Make("Car " + i)).ToList();
        game.Instructions_Text = Enumerable.Range(0, 11).Select(i => Make("Instructions " + i)).ToArray();
        game.GamePlay_Button = Make("GamePlay_Button");
        game.Level_Complete = Make("Level_Complete");
        game.Level_Failed = Make("Level_Failed");
        game.Level_Pause = Make("Level_Pause");
        game.slider1 = new GameObject("Slider").AddComponent<Slider>();
        game.slider1.value = 100;
        game.text = new GameObject("Timer").AddComponent<Text>();
        // Civ[0] carries a SkinnedMeshRenderer and Civ[1] a MeshRenderer, which the seen list in
        // Main relies on.
        game.Civ = new[] { Civilian<SkinnedMeshRenderer>("Civ-1", 20), Civilian<MeshRenderer>("Civ-7", 30) };
        game.TargetParking = new[] { Point("TargetParking", 50, 10) };
        // Only now does GamePlay get OnEnable, with all its fields set.
        holder.SetActive(true);
        // A zero-second frame runs Start and one Update on every active behaviour without
        // advancing time.
        Engine.Frame(0);
        return game;
    }

    static void Main(string[] args)
    {
        // Both arguments are required; a missing or non-numeric one throws here.
        MainMenu.Level = int.Parse(args[0]);
        MainMenu.CarSelected = int.Parse(args[1]);
        MainMenu.boolcar1 = args.Length > 2 && args[2] == "boolcar1";
        bool end = false;
        Application.loadedLevel = 2;
        Application.onLoadLevel = index => {
            if (index == 2) BuildScene();
            else { Console.WriteLine($"scene {index} is not in this project"); end = true; }
        };
        // The first build is called directly rather than through LoadLevel, so nothing is cleared
        // first.
        BuildScene();
        for (string line; ; )
        {
            // Read on each pass, because a reload builds a new GamePlay.
            var game = GamePlay.ins;
            var shown = new[] { game.Level_Complete, game.Level_Failed, game.Level_Pause, game.GamePlay_Button }
                .Concat(game.Instructions_Text).Concat(game.CarsToEnable).Where(o => o.activeSelf).Select(o => o.name);
            // Civ[1] has a MeshRenderer, so its flag is used; Civ[0] has none, so ?. gives null
            // and ?? falls back to its SkinnedMeshRenderer.
            var seen = game.Civ.Where(o => o.GetComponent<MeshRenderer>()?.enabled ?? o.GetComponent<SkinnedMeshRenderer>().enabled).Select(o => o.name);
            Console.WriteLine($"timer {game.text.text} | timeScale {Time.timeScale} | audio paused {AudioListener.pause} | player {GameObject.FindGameObjectWithTag("Player")?.transform.position}"
                + $" | civilians {game.Civ[0].transform.position} {game.Civ[1].transform.position} | shown: {string.Join(", ", shown)} | seen: {string.Join(", ", seen)}"
                + $" | levels {PlayerPrefs.GetInt("levels")} | isnext {GamePlay.isnext} | scene {Application.loadedLevel}");
            // After a load of another scene, the status is printed once more before the loop
            // stops. End of input also stops it.
            if (end || (line = Console.ReadLine()) == null) break;
            var word = line.Split(' ');
            // "wait 0.5" gives 25 frames of 0.02 s; each frame scales its step by Time.timeScale.
            if (word[0] == "wait") for (int i = (int)Math.Round(float.Parse(word[1]) / Step); i > 0; i--) Engine.Frame(Step);
            else if (word[0] == "slider") game.slider1.value = float.Parse(word[1]);
            else if (word[0] == "pref") PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
            else if (typeof(GamePlay).GetMethod(word[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null) game.SendMessage(word[0]);
            else Console.WriteLine("unknown command: " + line);
        }
    }
}
