using UnityEngine;

/// <summary>
/// The in-level menu, on the object tagged MC.
/// </summary>
public class GameMenu : MonoBehaviour {
    public GameObject ParaButton;

    public void ParaButtonHide () {
        ParaButton.SetActive (false);
    }
}
