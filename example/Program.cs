// The start: does the host's part, as a Unity scene and its inspector wiring would. It builds the
// scene with the game's classes, loads it, and plays typed commands as clicks and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from a console. Start registers BuildScene as build index 0 and loads it:
/// SceneManager clears the objects, runs BuildScene, then sends Awake to each behaviour, and Start
/// runs one 0.1-second frame. BuildScene links GameManager, UIManager, the drinks, the tasting note
/// and the buttons by setting their fields and click listeners. Do turns each typed line into a
/// button click plus one frame, or into a run of 0.1-second frames. Screen then lists each object
/// active in the hierarchy that shows something.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(Do(line));
    }

    /// <summary>Loads scene 0, runs its first frame and returns the screen.</summary>
    public static string Start()
    {
        // Build index 0 is the only scene, so both this load and UIManager.Restart's reload of the
        // active index rebuild everything from BuildScene.
        SceneManager.scenesInBuild = new Action[] { BuildScene };
        SceneManager.LoadScene(0);
        // One frame sends Start to each behaviour before any click can reach them.
        return Do("wait 0.1");
    }

    public static void BuildScene()
    {
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        // The timer sits on the GameManager object, so it is active and updated whenever that
        // object is.
        game.gameObject.AddComponent<CountdownTimer>().timerText = Label(Place("Timer"));
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        game.ScoreDigits = Label(Place("Score"));
        // GameManager is given the drinks only as the children of this container, not as the local
        // list.
        game.DrinksContainer = new GameObject("Drinks").transform;
        var drinks = new List<Drink>();
        foreach (var (name, color, taste, smell) in new[]
        {
            ("Lager", DrinkColor.Light, DrinkTaste.Filtered, DrinkSmell.Soft),
            ("Stout", DrinkColor.Dark, DrinkTaste.Unfiltered, DrinkSmell.Strong),
            ("Weizen", DrinkColor.Light, DrinkTaste.Unfiltered, DrinkSmell.Strong),
            ("Porter", DrinkColor.Dark, DrinkTaste.Filtered, DrinkSmell.Soft),
        })
        {
            var item = Place(name, game.DrinksContainer.gameObject);
            item.AddComponent<SpriteRenderer>();
            var drink = item.AddComponent<Drink>();
            (drink.Name, drink.drinkColor, drink.drinkTaste, drink.drinkSmell) = (name, color, taste, smell);
            drinks.Add(drink);
        }
        var drinkImage = Place("DrinkImage");
        game.DrinkImage = drinkImage.AddComponent<Image>();
        game.DrinkAnimator = drinkImage.AddComponent<Animator>();
        // When the next frame fires either state's event, the Animator sends SetImage to each
        // MonoBehaviour on DrinkImage, which here is SetImageEvent.
        game.DrinkAnimator.events["SlideLeftToCenter"] = game.DrinkAnimator.events["Remove"] = "SetImage";
        drinkImage.AddComponent<SetImageEvent>();
        (game.BeerZero, game.RevealedDark, game.RevealedLight) = (Art("BeerZero"), Art("RevealedDark"), Art("RevealedLight"));
        (game.MidDrunkDark, game.MidDrunkLight, game.DrunkSprite) = (Art("MidDrunkDark"), Art("MidDrunkLight"), Art("DrunkSprite"));

        // The note starts inactive, and so do all its children through activeInHierarchy;
        // NoteScore and MarkImage are also inactive themselves, so activating the note alone does
        // not show them.
        var noteObject = Place("Note", active: false);
        noteObject.AddComponent<Image>();
        var note = ui.CurrentNote = noteObject.AddComponent<TextNote>();
        (note.Header, note.textEye) = (Label(Place("Header", noteObject)), Label(Place("Eye", noteObject)));
        (note.textSmell, note.textTaste) = (Label(Place("Smell", noteObject)), Label(Place("Taste", noteObject)));
        note.Score = Label(Place("NoteScore", noteObject, false));
        note.MarkImage = Place("MarkImage", noteObject, false).AddComponent<Image>();
        note.MarkImage.gameObject.AddComponent<Animator>();
        (note.Checkmark, note.Cross) = (Art("Checkmark"), Art("Cross"));

        var start = MakeButton(Place("Start"), "НАЧАТЬ", game.StartRound);
        // Listeners run in the order they were added, so StartRound runs before the button hides
        // itself.
        start.onClick.AddListener(() => start.gameObject.SetActive(false));
        // Only the Text of the four action buttons is kept; the tests expect those labels to
        // change after the first sip.
        game.TryDrinkText = MakeButton(Place("TryDrink"), "ПРОДЕГУСТИРОВАТЬ", game.TryDrink).GetComponent<Text>();
        game.RefreshEyeText = MakeButton(Place("RefreshEye"), "ОСВЕЖИТЬ ВЗГЛЯД", game.RefreshEye).GetComponent<Text>();
        game.RefreshSmellText = MakeButton(Place("RefreshSmell"), "ПОНЮХАТЬ КОФЕ", game.RefreshSmell).GetComponent<Text>();
        game.RefreshTasteText = MakeButton(Place("RefreshTaste"), "ПОПИТЬ ВОДЫ", game.RefreshTaste).GetComponent<Text>();
        foreach (var drink in drinks)
        {
            var label = $"{drink.Name} ({drink.drinkColor}, {drink.drinkSmell}, {drink.drinkTaste})";
            // Guess buttons get no listener here, only a DrinkValidator holding the drink. "click
            // GuessLager" finds the button by this object name.
            MakeButton(Place("Guess" + drink.Name), label).gameObject.AddComponent<DrinkValidator>().drink = drink;
        }
        // Restart starts hidden. ShowRestartButton is the only shown code that reveals it.
        ui.RestartButton = MakeButton(Place("Restart", active: false), "ЗАНОВО", ui.Restart).gameObject;

        game.DoYouRespectMe = Place("DoYouRespectMe", active: false);
        Label(game.DoYouRespectMe, "Ты меня уважаешь?");
        ((RectTransform)game.DoYouRespectMe.transform).sizeDelta = new Vector2(400, 200);
        MakeButton(Place("No", game.DoYouRespectMe), "Нет").gameObject.AddComponent<TeleportOnClick>();
        // "Yes" hides the whole dialog, itself included.
        MakeButton(Place("Yes", game.DoYouRespectMe), "Да", () => game.DoYouRespectMe.SetActive(false));
    }

    static GameObject Place(string name, GameObject parent = null, bool active = true)
    {
        var item = new GameObject(name);
        // An inactive parent hides this object and its children through activeInHierarchy,
        // whatever their own flag says.
        if (parent != null) item.transform.parent = parent.transform;
        item.SetActive(active);
        return item;
    }

    /// <summary>
    /// A null text is dropped by Screen, so the label stays off the screen until something sets it.
    /// </summary>
    static Text Label(GameObject item, string text = null)
    {
        var label = item.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(GameObject item, string label, Action onClick = null)
    {
        Label(item, label);
        var button = item.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Sprites carry only a name, which Screen prints as the image.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>Plays one typed command and returns the screen after it.</summary>
    public static string Do(string line)
    {
        // The split stops at the first space, so "wait 54.2" gives the command "wait" and the
        // argument "54.2".
        var words = line.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        var said = "";
        if (words[0] == "click")
        {
            // Only objects active in the hierarchy are searched, so a hidden button comes back
            // null and gets the same message as a locked one.
            var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == argument);
            // Time moves on only after an accepted click; a refused click runs no frame.
            if (button != null && button.Click()) PlayerLoop.RunFrame(0.1f);
            else said = argument + ": hidden or locked, nothing happens\n";
        }
        else if (words[0] == "wait" && double.TryParse(argument, CultureInfo.InvariantCulture, out var seconds))
        {
            // Math.Round rounds halves to even. For example, 54.2 s gives 542 frames and 0.6 s
            // gives 6 frames, while 0.25 s gives 2.5, which rounds to 2.
            for (int i = 0; i < Math.Round(seconds * 10); i++) PlayerLoop.RunFrame(0.1f);
        }
        else return "Commands: click NAME, wait SECONDS";
        return said + Screen();
    }

    /// <summary>Each object active in the hierarchy, in scene order, with what it shows.</summary>
    static string Screen()
    {
        var lines = new List<string>();
        foreach (var item in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            // The cast holds because every GameObject's transform is created as a RectTransform.
            var position = ((RectTransform)item.transform).anchoredPosition;
            var shown = new[]
            {
                item.GetComponent<Text>()?.text,
                item.GetComponent<Image>()?.sprite?.name,
                item.GetComponent<Animator>()?.state,
                position.x != 0 || position.y != 0 ? $"at {position.x:0.#},{position.y:0.#}" : null,
            }.Where(part => part != null).ToList();
            // Objects with nothing to show are left out, such as GameManager, Drinks and the drink
            // items, whose SpriteRenderer is not read.
            if (shown.Count > 0) lines.Add(item.name + ": " + string.Join(" | ", shown));
        }
        return string.Join("\n", lines) + "\n";
    }
}
