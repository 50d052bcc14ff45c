/*
 * Runs a timed code-entry bomb. Keypad buttons append digits, and once the entry is full length
 * Update compares it with the code. It then shows a win or fail message for MessageTime seconds,
 * reports the result to the GameManager and disables itself. A separate countdown in timer fails
 * the level if it runs out before a correct code.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.Managers;

public class Bomb : MonoBehaviour {
    public GameManager manager;
    /// <summary>
    /// Both the code and the entry start with ".", so the typed digits are compared against
    /// password2; for password2 "42" the code is ".42", Passlen is 3, and pressing four then two
    /// makes a matching entry.
    /// </summary>
    private string password = ".";
    public string password2;
    public Text codeView;
    public Text timerView;
    private string input = ".";
    public GameObject win;
    public GameObject fail;
    public GameObject fail2;
    public float MessageTime = 1;
    private float counter;
    public float timer = 10;
    /// <summary>
    /// 0 waiting for input, 1 correct code, 2 wrong code, 3 timed out.
    /// </summary>
    private int condition;
    private int Passlen;

    private void Start()
    {
        password += password2;
        Passlen = password.Length;
    }

    void Update()
    {
        counter -= Time.deltaTime;
        timer -= Time.deltaTime;

        codeView.text = input;

        // The display shows the time rounded up, for example 3 for 2.3 seconds, and stops updating
        // once that rounded value falls below zero.
        if (Mathf.Ceil(timer) >= 0)
            timerView.text = "" + Mathf.Ceil(timer);

        // counter starts at 0 and keeps falling, so the condition value decides when these fire; a
        // result sets counter to MessageTime, so its message stays up that long before the level
        // call.
        if (counter < 0 && condition == 1)
        {
            manager.LevelCompleted();
            gameObject.SetActive(false);
        }
        if (counter < 0 && condition == 2)
        {
            manager.LevelFailed();
            gameObject.SetActive(false);
        }
        // Once the timer expires without a win, LevelFailed is called once and the message stays
        // until the timer passes -3 and the bomb disables itself.
        if (timer < 0 && condition != 1)
        {
            Debug.Log("fail");
            if (condition != 3)
                manager.LevelFailed();
            condition = 3;
            fail2.SetActive(true);
            if (timer < -3)
                gameObject.SetActive(false);
        }


        // The entry is judged only while condition is 0, so a full entry is judged once, and
        // nothing is judged after a time-out.
        if (input.Length >= Passlen)
        {
            if (condition == 0)
            {
                if (string.Compare(input, password) == 0)
                {
                    win.SetActive(true);
                    condition = 1;
                    counter = MessageTime;
                }
                else
                {
                    fail.SetActive(true);
                    condition = 2;
                    counter = MessageTime;
                }
            }
        }
    }

    /// <summary>
    /// Each digit method appends its digit unless the entry already has Passlen characters, so
    /// extra presses are dropped.
    /// </summary>
    public void zero()
    {
        if (input.Length < Passlen)
            input = input + "0";
    }
    public void one()
    {
        if (input.Length < Passlen)
            input = input + "1";
    }
    public void two()
    {
        if (input.Length < Passlen)
            input = input + "2";
    }
    public void three()
    {
        if (input.Length < Passlen)
            input = input + "3";
    }
    public void four()
    {
        if (input.Length < Passlen)
            input = input + "4";
    }
    public void five()
    {
        if (input.Length < Passlen)
            input = input + "5";
    }
    public void six()
    {
        if (input.Length < Passlen)
            input = input + "6";
    }
    public void seven()
    {
        if (input.Length < Passlen)
            input = input + "7";
    }
    public void eight()
    {
        if (input.Length < Passlen)
            input = input + "8";
    }
    public void nine()
    {
        if (input.Length < Passlen)
            input = input + "9";
    }
}
