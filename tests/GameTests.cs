/*
 * Plays the console scene through Program.Do and checks the text screens it returns. Each test
 * first calls Program.Start, which reloads the scene, so no objects carry over between tests. The
 * tests share the static scene and GameManager.Instance, so they depend on xUnit running one
 * class's tests one after another. Clicks advance time by one 0.1-second frame and waits by whole
 * frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the scene of example/ as a player would and reads the screen.
public class GameTests
{
    /// <summary>
    /// Returns only the screen after the last command.
    /// </summary>
    static string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands) screen = Program.Do(command);
        return screen;
    }
    /// <summary>
    /// Read live from GameManager.Instance, so it names the drink in play after the last command.
    /// </summary>
    static Drink Current => GameManager.Instance.currentDrink;
    /// <summary>
    /// Indexed by the enum's numeric value, so this array must follow DrinkTaste's declared order.
    /// </summary>
    static string Taste => new[] { "Фильтрованное", "Нефильтрованное" }[(int)Current.drinkTaste];

    [Fact]
    public void StartSlidesTheFirstDrinkIn()
    {
        var screen = Program.Start();
        Assert.Contains("Score: 0", screen);
        Assert.Contains("Timer: 03:00", screen);
        Assert.Contains("DrinkImage: BeerZero | SlideLeftToCenter", Do("click Start"));
    }

    [Fact]
    public void FirstSipStartsTheCountdownAndNamesTheDrinksTraits()
    {
        Program.Start();
        var screen = Do("click Start", "click TryDrink");
        // The round's first sip plus one 0.1-second frame already shows 02:59.
        Assert.Contains("Timer: 02:59", screen);
        Assert.Contains("Eye: • " + new[] { "Светлое", "Тёмное" }[(int)Current.drinkColor], screen);
        Assert.Contains("Smell: • " + new[] { "Резкий аромат", "Мягкий аромат" }[(int)Current.drinkSmell], screen);
        Assert.Contains("Taste: • " + Taste, screen);
        Assert.Contains("DrinkImage: Revealed" + Current.drinkColor, screen);
        Assert.Contains("TryDrink: ПОПРОБОВАТЬ\nRefreshEye: ПОМИГАТЬ\nRefreshSmell: ВЗБОДРИТЬ НОС\nRefreshTaste: ПРОПОЛОСКАТЬ", screen);
    }

    [Fact]
    public void WaterBringsTheTasteBack()
    {
        Program.Start();
        // After three sips the taste line shows ??? instead of the trait.
        Assert.Contains("Taste: • ???", Do("click Start", "click TryDrink", "click TryDrink", "click TryDrink"));
        Assert.Contains("Taste: • " + Taste, Do("click RefreshTaste", "click TryDrink"));
    }

    [Fact]
    public void ARightGuessScoresAfterItsLockAndAWrongOneMovesOnAtOnce()
    {
        Program.Start();
        Do("click Start", "click TryDrink");
        var right = "click Guess" + Current.Name;
        string screen;
        // The checkmark appears at once, but the score stays 0 until the 0.6-second wait.
        // right[6..] strips "click " to get the button name for the refused second click.
        Assert.Contains("MarkImage: Checkmark", screen = Do(right));
        Assert.Contains("Score: 0", screen);
        Assert.StartsWith(right[6..] + ": hidden or locked", Do(right));
        screen = Do("wait 0.6");
        Assert.Contains("Score: 1", screen);
        Assert.Contains("DrinkImage: BeerZero | Remove", screen);

        Do("click TryDrink");
        // Lager and Stout differ, so at least one of them is not the current drink.
        screen = Do("click Guess" + new[] { "Lager", "Stout" }.First(name => name != Current.Name));
        Assert.Contains("MarkImage: Cross", screen);
        Assert.Contains("Score: 1", screen);
        Assert.Contains("DrinkImage: BeerZero | Remove", screen);
    }

    [Fact]
    public void TimeRunsOutAfterThreeMinutes()
    {
        Program.Start();
        // The sip frame and 542 more frames come to 54.3 seconds, which shows 02:05. Adding 125.5
        // makes 179.8, so the next six frames cross 180 seconds, and the timer must stop at 00:00
        // rather than go negative.
        Assert.Contains("Timer: 02:05", Do("click Start", "click TryDrink", "wait 54.2"));
        var screen = Do("wait 125.5");
        for (int i = 0; i < 6; i++) Assert.DoesNotContain("Timer: -", screen = Do("wait 0.1"));
        Assert.Contains("Timer: 00:00", screen);
        Assert.Contains("Header: ВРЕМЯ ВЫШЛО >:)\nNoteScore: Счет: 0", screen);
        // The leading newline keeps RefreshEye's line from matching.
        Assert.DoesNotContain("\nEye:", screen);
        Assert.Contains("Restart: ЗАНОВО", screen);
    }

    [Fact]
    public void SixteenRightGuessesWin()
    {
        Program.Start();
        Do("click Start");
        // Each right guess needs its 0.6-second wait before the score counts and the next drink
        // comes in.
        for (int i = 0; i < 16; i++) Do("click Guess" + Current.Name, "wait 0.6");
        var screen = Do("click TryDrink");
        Assert.Contains("Header: Хорошая работа, Олег!\nNoteScore: Счет: 16", screen);
        Assert.Contains("Restart: ЗАНОВО", screen);
        // Letting the clock run out after a win keeps the win header.
        Assert.Contains("Header: Хорошая работа, Олег!", Do("wait 181"));
    }

    [Fact]
    public void RestartGivesAFreshGame()
    {
        Program.Start();
        Do("click Start");
        Do("click Guess" + Current.Name, "wait 0.6", "click TryDrink", "wait 181");
        var screen = Do("click Restart");
        // The exact run of lines pins the order in which the scene lists the timer, the score and
        // the Start button.
        Assert.Contains("Timer: 03:00\nScore: 0\nStart: НАЧАТЬ", screen);
        // Also rules out NoteScore, since its name contains "Note".
        Assert.DoesNotContain("Note", screen);
        Assert.DoesNotContain("Restart", screen);
        Assert.Contains("RefreshTaste: ПОПИТЬ ВОДЫ", screen);
    }

    [Fact]
    public void TenSipsWithoutRefreshAskDoYouRespectMeOnce()
    {
        Program.Start();
        // Five sips still show the revealed art, the sixth shows the mid-drunk art, and the tenth
        // opens the dialog.
        Assert.Contains("DrinkImage: Revealed", Do("click Start", "click TryDrink", "click TryDrink", "click TryDrink", "click TryDrink", "click TryDrink"));
        var screen = Do("click TryDrink");
        Assert.Contains("DrinkImage: MidDrunk" + Current.drinkColor, screen);
        Assert.DoesNotContain("DoYouRespectMe", screen);
        Assert.Contains("DoYouRespectMe: Ты меня уважаешь?", Do("click TryDrink", "click TryDrink", "click TryDrink", "click TryDrink"));

        Do("click No");
        var position = ((RectTransform)GameManager.Instance.DoYouRespectMe.transform).anchoredPosition;
        Assert.NotEqual((0f, 0f), (position.x, position.y));
        // Half of the dialog's 400 by 200 size on each axis.
        Assert.InRange(position.x, -200, 200);
        Assert.InRange(position.y, -100, 100);

        Do("click Yes");
        // The dialog must not reopen on the next sip after "Yes".
        screen = Do("click TryDrink");
        Assert.DoesNotContain("DoYouRespectMe", screen);
        Assert.Contains("DrinkImage: DrunkSprite", screen);
    }

    [Fact]
    public void EachPassOfTheDeckBringsEveryDrinkOnce()
    {
        Program.Start();
        Do("click Start");
        var names = new List<string>();
        // Eight right guesses cover two passes over the four drinks.
        for (int i = 0; i < 8; i++)
        {
            names.Add(Current.Name);
            Do("click Guess" + Current.Name, "wait 0.6");
        }
        // Each group of four must name four different drinks.
        Assert.Equal(4, names.Take(4).Distinct().Count());
        Assert.Equal(4, names.Skip(4).Distinct().Count());
    }
}
