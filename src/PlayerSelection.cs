/*
 * Lets the player browse three characters, buy the locked ones with coins and start the game with
 * the chosen one. Update rebuilds the whole screen every frame from current and Preferences, so
 * Previous, Next and BuyButton only change that state and the next frame shows the result.
 * Character 0 is free; characters 1 and 2 count as owned when Preferences.Player_2 or Player_3 is
 * 1, and they cost 5 and 10 coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelection : MonoBehaviour {
    public GameObject[] Players;

    public Sprite[] Stats;
    public Image Stats_img;

    public Button NextLevel;
    public GameObject NextBtn, PrevBtn, Buy;
    public Text Buy_Price;
    public GameObject Warning;

    private int coins;
    public Text Coins;

    public GameObject Loading;

    /// <summary>
    /// Index of the shown character, 0 to 2; it stays in range because Update hides Previous at 0
    /// and Next at 2.
    /// </summary>
    int current;

    // Update is called once per frame
    void Update () {
        // coins is refreshed here and read by BuyButton, so a purchase checks the balance from the
        // last frame.
        coins = Preferences.Instance.Coins;
        Coins.text = coins.ToString ();

        Stats_img.sprite = Stats[current];

        if (current == 0) {
            PrevBtn.SetActive(false);
            NextBtn.SetActive(true);
            Buy.SetActive(false);
            NextLevel.interactable = true;
            Players[0].SetActive(true);
            Players[1].SetActive(false);
            Players[2].SetActive(false);
        } else if (current == 1) {
            PrevBtn.SetActive(true);
            NextBtn.SetActive(true);
            if (Preferences.Instance.Player_2 == 0) {
                Buy.SetActive(true);
                Buy_Price.text = "5";
                // An unowned character cannot be started: the play button stays disabled until it
                // is bought.
                NextLevel.interactable = false;
            } 
            else if (Preferences.Instance.Player_2 == 1) {
                Buy.SetActive(false);
                NextLevel.interactable = true;
            }

            Players[0].SetActive(false);
            Players[1].SetActive(true);
            Players[2].SetActive(false);
        } else if (current == 2) {
            PrevBtn.SetActive(true);
            NextBtn.SetActive(false);             
            if (Preferences.Instance.Player_3 == 0) {
                Buy.SetActive(true);
                Buy_Price.text = "10";
                NextLevel.interactable = false;
            } 
            else if (Preferences.Instance.Player_3 == 1) {
                Buy.SetActive(false);
                NextLevel.interactable = true;
            }

            Players[0].SetActive(false);
            Players[1].SetActive(false);
            Players[2].SetActive(true);
        }
	}

    public void Previous() {
        current--;
    }

    public void Next()
    {
        current++;
    }

    /// <summary>
    /// Stores the chosen index in GameManager for later scenes, then loads scene 3.
    /// </summary>
    public void Select() {
        GameManager.Instance.Player = current;
        Application.LoadLevel(3);
    }

    public void Back() {
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Example: with 7 coins, trying to buy character 2 shows the warning for 2 s, while buying
    /// character 1 sets Player_2 to 1 and leaves 2 coins, and the next Update hides Buy and enables
    /// play.
    /// </summary>
    public void BuyButton() {
        if(current == 1) {
            if(coins < 5) {
                Warning.SetActive(true);
                StartCoroutine(Reset());
            }
            else if(coins >= 5) {
                Preferences.Instance.Player_2 = 1;
                Preferences.Instance.Coins -= 5;
            }
        } else if(current == 2) {
            if(coins < 10) {
                Warning.SetActive(true);
                StartCoroutine(Reset());
            }
            else if(coins >= 10) {
                Preferences.Instance.Player_3 = 1;
                Preferences.Instance.Coins -= 10;
            }
        }
    }

    /// <summary>
    /// Hides the warning after two seconds; each failed attempt starts its own timer.
    /// </summary>
    IEnumerator Reset() {
        yield return new WaitForSeconds (2f);
        Warning.SetActive(false);
    }
}
