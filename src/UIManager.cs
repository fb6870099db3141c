/*
 * Fills the tasting note from the senses' strengths, reveals the note and the restart button at
 * the end of a round, and reloads the scene to restart. GameManager.Instance supplies the
 * strengths, so it must be set before SetHintText runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the tasting note, the time-out and win texts and the restart button.
/// </summary>
public class UIManager : MonoBehaviour
{
    public TextNote CurrentNote;
    public GameObject RestartButton;

    /// <summary>
    /// The note is activated first, and when both flags are true the time-out text is set before
    /// the win text.
    /// </summary>
    public void ShowHints(bool timeOut, bool win)
    {
        CurrentNote.gameObject.SetActive(true);
        if (timeOut) CurrentNote.SetTimeOutText();
        if (win) CurrentNote.SetWinText();
    }

    public void ShowRestartButton()
    {
        RestartButton.SetActive(true);
    }

    public void SetHintText(DrinkColor color, DrinkTaste taste, DrinkSmell smell)
    {
        // A sense at 0 can't tell its trait.
        string eyeText = GameManager.Instance.VisionStrength > 0 ? color switch
        {
            DrinkColor.Light => "Светлое",
            _ => "Тёмное"
        } : "???";
        string smellText = GameManager.Instance.SmellStrength > 0 ? smell switch
        {
            DrinkSmell.Strong => "Резкий аромат",
            _ => "Мягкий аромат"
        } : "???";
        string tasteText = GameManager.Instance.TasteStrength > 0 ? taste switch
        {
            DrinkTaste.Filtered => "Фильтрованное",
            _ => "Нефильтрованное"
        } : "???";
        CurrentNote.SetSensorsText(eyeText, smellText, tasteText);
    }

    public void Restart()
    {
        // Reloading the active build index clears every object, along with its coroutines and
        // pending animation events, and rebuilds the scene from scratch.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
