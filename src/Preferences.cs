using UnityEngine;

/// <summary>
/// Saved progress: the coins and the bought characters (0 locked, 1 bought), kept in PlayerPrefs.
/// </summary>
public class Preferences {
    public static readonly Preferences Instance = new Preferences ();

    public int Coins {
        get { return PlayerPrefs.GetInt ("Coins"); }
        set { PlayerPrefs.SetInt ("Coins", value); }
    }

    public int Player_2 {
        get { return PlayerPrefs.GetInt ("Player_2"); }
        set { PlayerPrefs.SetInt ("Player_2", value); }
    }

    public int Player_3 {
        get { return PlayerPrefs.GetInt ("Player_3"); }
        set { PlayerPrefs.SetInt ("Player_3", value); }
    }
}
