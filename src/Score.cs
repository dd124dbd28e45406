using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text timerText; 
    private float secondsCount;
    private int minuteCount;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTimerUI();
    }

    void UpdateTimerUI()
    {
        // Time.deltaTime is zero while timeScale is zero, so the timer stops during pause.
        secondsCount += Time.deltaTime;
        timerText.text = "Timer: " + minuteCount + "m " + secondsCount + "s";
        // Resetting to 0 drops any overshoot, so 60.01 s becomes 1m 0s.
        if (secondsCount >= 60.00f)
        {
            minuteCount++;
            secondsCount = 0;
        }
    }
}
