using UnityEngine;

/// <summary>
/// Level outcome, on the same object as ObjectResetter.
/// </summary>
public class GameControl : MonoBehaviour {
    public GameObject LevelFailed;

    public void LevelCheck () {
        if (GameManager.Instance.GameStatus == "Loose") {
            LevelFailed.SetActive (true);
        }
    }
}
