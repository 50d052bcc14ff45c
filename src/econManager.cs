using UnityEngine;
using UnityEngine.UI;

public class econManager : MonoBehaviour
{
    private int coins;
    public Text coinDisplay;

    private void Start()
    {
        // Reloads from PlayerPrefs every second starting after one second, so a saved balance
        // written elsewhere replaces the in-memory value.
        InvokeRepeating("loadCoins", 1, 1);
        loadCoins();
        
    }

    private void Update()
    {
        if (coinDisplay != null)
        {
            coinDisplay.text = coins.ToString();
        }
    }

    ///Get the player's balance.
    public int getCoins()
    {
        return coins;
    }

    /// <summary>
    /// Increase the player's balance by the provided value int i.
    /// </summary>
    public void addCoins(int i)
    {
        // Saves right away, so the next reload does not undo the change.
        coins += i;
        saveCoins();
    }

    /// <summary>
    /// Load the player's saved coin balance.
    /// </summary>
    public void loadCoins()
    {
        // A missing key is created at zero, which leaves coins at its default of zero. A negative
        // stored value other than -1 is never loaded.
        if (PlayerPrefs.GetInt("money", -1) == -1)
        {
            PlayerPrefs.SetInt("money", 0);
        }

        else if (PlayerPrefs.GetInt("money", -1) >= 0)
        {
            coins = PlayerPrefs.GetInt("money");
        }
    }

    /// <summary>
    /// Save the player balance.
    /// </summary>
    public void saveCoins()
    {
        PlayerPrefs.SetInt("money", coins);
    }


}
