/*
 * Counts down from baseDuration seconds while running and redraws an mm:ss label each frame. Start
 * leaves it reset and stopped, so StartTimer must be called. On reaching zero it stops itself and
 * asks the UI manager for hints and a restart button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour
{
    public Text timerText;
    public float baseDuration = 180;
    private float remainingTime;
    private bool isRunning;

    void Start()
    {
        ResetTimer();
    }

    void Update()
    {
        if (isRunning)
        {
            UpdateTimer();
        }
    }

    public void StartTimer()
    {
        isRunning = true;
    }

    public void StopTimer()
    {
        isRunning = false;
    }

    public void ResetTimer()
    {
        remainingTime = baseDuration;
        isRunning = false;
        UpdateTimerDisplay();
    }

    void UpdateTimer()
    {
        // Comparing against deltaTime snaps the final partial frame to exactly zero instead of
        // going negative, so the expiry branch runs once.
        if (remainingTime > Time.deltaTime)
        {
            remainingTime -= Time.deltaTime;
            UpdateTimerDisplay();
        }
        else
        {
            remainingTime = 0;
            isRunning = false;
            UpdateTimerDisplay();
            GameManager.Instance.uiManager.ShowHints(true, false);
            GameManager.Instance.uiManager.ShowRestartButton();
        }
    }

    void UpdateTimerDisplay()
    {
        // Example: 125.7 seconds gives minutes 2 and seconds 5, shown as 02:05.
        int minutes = Mathf.FloorToInt(remainingTime / 60);
        int seconds = Mathf.FloorToInt(remainingTime % 60);
        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
