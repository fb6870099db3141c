/*
 * Checks a clicked drink against GameManager's current drink by Name, shows a check or cross on
 * the current note, and disables the button for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrinkValidator : MonoBehaviour
{
    public Drink drink;
    Button button;
    bool correctAnswer;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ValidateDrink);
    }

    public void ValidateDrink()
    {
        if (drink.Name == GameManager.Instance.currentDrink.Name)
        {
            // correctAnswer is read only after the coroutine's yield, so setting it after
            // StartCoroutine still takes effect; a wrong guess starts the next round at once
            // instead.
            StartCoroutine(Wait());
            correctAnswer = true;
            GameManager.Instance.uiManager.CurrentNote.ShowCorrectMark();
        }
        else
        {
            correctAnswer = false;
            StartCoroutine(Wait());
            GameManager.Instance.uiManager.CurrentNote.ShowWrongMark();
            GameManager.Instance.StartRound();
        }
    }

    IEnumerator Wait()
    {
        button.interactable = false;
        yield return new WaitForSeconds(0.5f);
        button.interactable = true;
        if (correctAnswer)
        {
            GameManager.Instance.AddScore();
            GameManager.Instance.StartRound();
        }
    }
}
