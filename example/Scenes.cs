/*
 * Recreates the picker and level scenes by creating their objects and wiring the scripts' fields,
 * then returns the root script so that callers can press its buttons and read its parts. Each
 * builder first loads its scene index, which empties the world, and only then creates objects; the
 * other order would wipe them. Objects that scripts reveal later start inactive. No script runs
 * until the caller's first Engine.Run sends Awake and Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as its scene file would hold it. The program and the tests load their
/// scenes here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Spawn heights for levels 1 to 6. The tests expect level n at Points[n - 1], so level 5
    /// starts at 250 and level 4 at 300.
    /// </summary>
    static readonly float[] SpawnHeights = { 200, 1500, 1200, 300, 250, 400 };

    static GameObject Make(string name, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        // Inactive objects get no frame messages, aren't found by tag and lose their coroutines.
        made.SetActive(active);
        return made;
    }

    static T Make<T>(string name, bool active = true, string tag = "Untagged") where T : Component, new()
    {
        return Make(name, active, tag).AddComponent<T>();
    }

    /// <summary>The character picker, scene 2.</summary>
    public static PlayerSelection Picker()
    {
        Application.LoadLevel(2);
        var picker = Make<PlayerSelection>("PlayerSelection");
        picker.Players = new[] { Make("Player_1"), Make("Player_2"), Make("Player_3") };
        picker.Stats = new[] { new Sprite(), new Sprite(), new Sprite() };
        picker.Stats_img = Make<Image>("Stats_img");
        picker.NextLevel = Make<Button>("NextLevel");
        picker.NextBtn = Make("NextBtn");
        picker.PrevBtn = Make("PrevBtn");
        picker.Buy = Make("Buy");
        picker.Buy_Price = Make<Text>("Buy_Price");
        picker.Warning = Make("Warning", false);
        picker.Coins = Make<Text>("Coins");
        picker.Loading = Make("Loading", false);
        return picker;
    }

    /// <summary>A level loaded as the given scene index; as scene 4 it shows the helicopter's height alone.</summary>
    public static ObjectResetter Level(int scene)
    {
        Application.LoadLevel(scene);
        var level = Make<ObjectResetter>("Level");
        level.gameObject.AddComponent<GameControl>().LevelFailed = Make("LevelFailed", false);
        var helicopter = Make<Rigidbody>("Helecopter");
        // Frozen until a helicopter button is pressed; the tests expect the presses to leave it at
        // None.
        helicopter.constraints = RigidbodyConstraints.FreezeAll;
        level.Helecopter = helicopter.gameObject;
        var controls = Make<HeliTouchController>("helecoptercontrols");
        controls.HelicopterModel = helicopter;
        level.helecoptercontrols = controls.gameObject;
        var diver = Make<SkyDiver>("Diver");
        // Kinematic, with its Animator off, the diver stays put until it jumps, when the tests
        // expect both to be switched on.
        diver.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        diver.gameObject.AddComponent<Animator>().enabled = false;
        diver.Parachute = new[] { Make("Parachute", false), Make("Parachute", false), Make("Parachute", false) };
        level.Diver = diver.gameObject;
        level.divercontriols = Make("divercontriols");
        level.divercontrol2 = Make("divercontrol2");
        level.helecam = Make("helecam");
        level.divercam = Make<RCCCarCamera>("divercam", tag: "MainCamera").gameObject;
        level.slider = Make("slider");
        level.slider.AddComponent<Slider>().value = 10000;
        level.disbtn = Make("disbtn");
        level.hightbtn = Make("hightbtn");
        level.height = Make<Text>("height");
        level.jumpButton = Make("jumpButton");
        level.Points = new Transform[SpawnHeights.Length];
        for (var i = 0; i < SpawnHeights.Length; i++)
        {
            level.Points[i] = Make("Point " + (i + 1)).transform;
            level.Points[i].position = new Vector3(0, SpawnHeights[i], -300);
            // Yaw of 45 × i degrees, so level 2's spawn faces 45, the y angle that the tilt test
            // expects.
            level.Points[i].localEulerAngles = new Vector3(0, 45 * i, 0);
        }
        Make("FinishPoint", tag: "FinishPoint");
        // Tagged MC so that FindGameObjectWithTag("MC") finds the menu, as the parachute test
        // does.
        Make<GameMenu>("Menu", tag: "MC").ParaButton = Make("ParachuteButton");
        // Starts clear. Fader.Instance is set only when Awake runs in the first frame.
        Make<Fader>("Fader").gameObject.AddComponent<CanvasGroup>().alpha = 0;
        return level;
    }
}
