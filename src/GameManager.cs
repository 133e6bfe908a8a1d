/// <summary>
/// The run's state, one instance that lives across scenes.
/// </summary>
public class GameManager {
    public static GameManager Instance = new GameManager ();

    public int CurrentLevel;
    public int Player;
    public int efectivehight;
    public bool isjump;
    public bool oxigen;
    public bool Parachute;
    public string GameStatus;
}
