/*
 * Drives one note panel: it flashes a check or cross mark, fills three bulleted sense lines under
 * a header, or hides those lines to show an end-of-game header with the score copied from
 * GameManager's score label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextNote : MonoBehaviour
{
    public Text textEye, textSmell, textTaste, Header;
    public Text Score;
    public Image Image;
    public Image MarkImage;
    public Sprite Checkmark, Cross;

    private void Awake()
    {
        // Image is public but replaced here with this object's own Image, so any value set in the
        // Inspector is lost.
        Image = GetComponent<Image>();
    }

    public void ShowCorrectMark()
    {
        // Turning the mark off and on again and then playing GuessResult restarts the animation,
        // so repeated guesses replay it from the beginning.
        MarkImage.gameObject.SetActive(false);
        MarkImage.gameObject.SetActive(true);
        MarkImage.sprite = Checkmark;
        MarkImage.GetComponent<Animator>().Play("GuessResult");
    }
    public void ShowWrongMark()
    {
        MarkImage.gameObject.SetActive(false);
        MarkImage.gameObject.SetActive(true);
        MarkImage.sprite = Cross;
        MarkImage.GetComponent<Animator>().Play("GuessResult");
    }

    public void SetSensorsText(string eyeText, string smellText, string tasteText)
    {
        Header.text = "Заметки по дегустации:";
        textEye.gameObject.SetActive(true);
        textSmell.gameObject.SetActive(true);
        textTaste.gameObject.SetActive(true);
        textEye.text = "• " + eyeText;
        textSmell.text = "• " + smellText;
        textTaste.text = "• " + tasteText;
    }
    public void SetTimeOutText()
    {
        textEye.gameObject.SetActive(false);
        textSmell.gameObject.SetActive(false);            
        textTaste.gameObject.SetActive(false);
        Header.text = "ВРЕМЯ ВЫШЛО >:)";
        Score.gameObject.SetActive(true);
        // The score is taken from the displayed label text rather than a number, so it reads
        // exactly as the label last showed.
        Score.text = "Счет: " + GameManager.Instance.ScoreDigits.text;
    }
    public void SetWinText()
    {
        textEye.gameObject.SetActive(false);
        textSmell.gameObject.SetActive(false);
        textTaste.gameObject.SetActive(false);
        Header.text = "Хорошая работа, Олег!";
        Score.gameObject.SetActive(true);
        Score.text = "Счет: " + GameManager.Instance.ScoreDigits.text;
    }
}
