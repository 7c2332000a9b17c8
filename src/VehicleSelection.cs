/*
 * Saves the chosen bus index, covers the screen with LoadingBg, plays the click sound and asks for
 * GamePlay, which loads at the start of the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VehicleSelection : MonoBehaviour
{
    public GameObject LoadingBg;

    public void SelectVehicle(int index)
    {
        // GameManager.Setlevel reads CarIndex to pick the bus's material.
        PlayerPrefs.SetInt("CarIndex", index);
        LoadingBg.SetActive(true);
        SoundManager.Instance.PlayBtnClick(SoundManager.Instance.BtnClick);
        SceneManager.LoadScene("GamePlay");
    }
}
