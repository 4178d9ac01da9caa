// Plays the Unity player's part: loads scene 0 through the engine stand-in, runs frames, turns
// typed lines into the player's input and prints what the screen shows as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    const string Help = "Commands: click start|quit|restart|menu|help, tab 0|1|2, press up|right|down|left, release, key NAME, wait SECONDS";

    static readonly Dictionary<string, Action<Button>> Buttons = new Dictionary<string, Action<Button>> {
        ["start"] = b => b.buttonStartGame(),
        ["quit"] = b => b.buttonQuitGame(),
        ["restart"] = b => b.buttonRestartGame(),
        ["menu"] = b => b.buttonMainMenu(),
        ["help"] = b => b.buttonShowTutorialMenu(),
    };

    static readonly string[] Directions = { "up", "right", "down", "left" };

    static void Main()
    {
        Launch();
        Console.WriteLine(Help);
        Console.WriteLine("Board: # a tile that isn't walkable, . one that is, @ you, a letter the first letter of a thing's name.");
        Console.WriteLine(Screen());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /// <summary>Starts afresh: every object gone, time 0, scene 0 loaded.</summary>
    public static void Launch()
    {
        Engine.Scenes = new Action[] { Scene.Build };
        Engine.Restart();
        Engine.Frame();
    }

    /// <summary>Carries out one typed line; returns the screen, or one line saying what was wrong.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault(), word = words.Length == 2 ? words[1] : null;
        if (verb == "wait" && float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds > 0)
        {
            Engine.RunFor(seconds);
            return Screen();
        }
        if (verb == "click" && word != null && Buttons.ContainsKey(word))
        {
            Button button = Showing<Button>().FirstOrDefault(b => b.gameObject.name.Equals(word + "Button", StringComparison.OrdinalIgnoreCase));
            if (button == null)
                return "No " + word + " button is showing.";
            Buttons[word](button);
        }
        else if (verb == "tab" && int.TryParse(word, out int tab) && tab >= 0 && tab <= 2)
        {
            TutorialMenu menu = Showing<TutorialMenu>().FirstOrDefault();
            if (menu == null)
                return "The tutorial menu isn't showing.";
            menu.SwitchMenu(tab);
        }
        else if (verb == "press" && Directions.Contains(word) || verb == "release" && words.Length == 1)
        {
            MobileTouch touch = Showing<MobileTouch>().FirstOrDefault();
            if (touch == null)
                return "The touch controls aren't showing.";
            if (verb == "press")
                touch.onPointerDownButton(Array.IndexOf(Directions, word));
            else
                touch.onPointerUpButton();
        }
        else if (verb == "key" && word != null)
            Engine.ReleaseKey(word);
        else
            return "Not understood: '" + line.Trim() + "'. " + Help;
        Engine.Frame();
        Engine.Frame();
        return Screen();
    }

    static IEnumerable<T> Showing<T>() =>
        Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null);

    public static string Screen()
    {
        var screen = new StringBuilder();
        List<GameObject> canvases = Showing<Canvas>().Select(c => c.gameObject).ToList();
        screen.AppendLine($"Time {Time.time.ToString("0.00", CultureInfo.InvariantCulture)} s; showing: {string.Join(", ", canvases.Select(c => c.name))}");
        foreach (GameObject canvas in canvases)
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy && Within(o, canvas)))
            {
                if (o.GetComponent<Text>() is Text text)
                    screen.AppendLine($"  {o.name}: {text.text}");
                if (o.GetComponent<Image>() is Image image)
                    screen.AppendLine($"  {o.name}: {image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)}");
            }
        AudioSource music = AudioManager.instance ? AudioManager.instance.musicSource : null;
        screen.AppendLine("Music: " + (music?.clip == null ? "none" : music.clip.name + (music.isPlaying ? "" : " (paused)")));
        if (GameObject.Find("BoardManager") != null)
            Board(screen, GameManager.instance.GetComponent<BoardManager>());
        return screen.ToString().TrimEnd();
    }

    static bool Within(GameObject o, GameObject canvas)
    {
        for (Transform t = o.transform; t != null; t = t.parent)
            if (t.gameObject == canvas)
                return true;
        return false;
    }

    static void Board(StringBuilder screen, BoardManager board)
    {
        var cells = new char[board.mapSizeX, board.mapSizeY];
        for (int x = 0; x < board.mapSizeX; x++)
            for (int y = 0; y < board.mapSizeY; y++)
                cells[x, y] = board.terrain[board.tiles[x, y]].isWalkable ? '.' : '#';
        foreach (GameObject thing in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider2D>() != null).OrderBy(o => o.CompareTag("Player")))
        {
            int x = Mathf.RoundToInt(thing.transform.position.x), y = Mathf.RoundToInt(thing.transform.position.y);
            if (x >= 0 && y >= 0 && x < board.mapSizeX && y < board.mapSizeY)
                cells[x, y] = thing.CompareTag("Player") ? '@' : thing.name[0];
        }
        for (int y = board.mapSizeY - 1; y >= 0; y--)
        {
            screen.Append("  ");
            for (int x = 0; x < board.mapSizeX; x++)
                screen.Append(cells[x, y]);
            screen.AppendLine();
        }
    }
}
