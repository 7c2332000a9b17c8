/*
 * Publishes the scene's instance statically and adds to the saved Coins total, which counts from 0
 * when unset.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour
{
    public static CoinsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void AddCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coins);
    }
}
