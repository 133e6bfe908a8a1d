/*
 * Builds each scene with the example's builders, runs it through Engine's frames and checks what
 * the scripts show: picker texts and flags, how a level starts, the jump, the drain and loss, the
 * controls, the parachute and the tilt. The world, coroutines, Input, PlayerPrefs and
 * GameManager.Instance are all static. For that reason the constructor resets the parts that the
 * tests read, and loading a scene clears the objects of the previous one. Time is counted in
 * frames of 0.02 s, so Engine.Seconds(0.5f) runs 25 frames.
 */
using System.Linq;
using TouchControlsKit;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the game does, through the example's scenes and the frame loop.</summary>
public class GameTests
{
    public GameTests()
    {
        // Static state outlives each test, so the shared GameManager, the bought players and both
        // keyboard axes start over here. Tests that check coins set them first. The touch axes and
        // tilt, set only in the diver test, are left as they are.
        GameManager.Instance = new GameManager();
        Preferences.Instance.Player_2 = 0;
        Preferences.Instance.Player_3 = 0;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    static ObjectResetter Level(int level, int scene = 5)
    {
        // The level number has to be in GameManager before the frame that runs Awake and Start.
        GameManager.Instance.CurrentLevel = level;
        var loaded = Scenes.Level(scene);
        Engine.Run();
        return loaded;
    }

    static void Jump(ObjectResetter level)
    {
        level.Diver.GetComponent<SkyDiver>().jump();
        // 1.1 s is 55 frames, past the swap to the diver that the jump test sees after 51.
        Engine.Seconds(1.1f);
    }

    [Fact]
    public void BrowseShowsOnePlayerAndLocksTheUnbought()
    {
        Preferences.Instance.Coins = 3;
        var picker = Scenes.Picker();
        Engine.Run();
        Assert.Equal("3", picker.Coins.text);
        Assert.False(picker.PrevBtn.activeSelf);
        Assert.True(picker.NextBtn.activeSelf && picker.NextLevel.interactable);
        Assert.False(picker.Buy.activeSelf);
        Assert.Equal(new[] { true, false, false }, picker.Players.Select(p => p.activeSelf));
        picker.Next();
        Engine.Run();
        Assert.Same(picker.Stats[1], picker.Stats_img.sprite);
        Assert.True(picker.Buy.activeSelf && picker.PrevBtn.activeSelf);
        // Player 2 costs 5 and player 3 costs 10, and a locked player makes NextLevel not
        // interactable.
        Assert.Equal("5", picker.Buy_Price.text);
        Assert.False(picker.NextLevel.interactable);
        picker.Next();
        Engine.Run();
        Assert.False(picker.NextBtn.activeSelf);
        Assert.Equal("10", picker.Buy_Price.text);
        Assert.Equal(new[] { false, false, true }, picker.Players.Select(p => p.activeSelf));
    }

    [Fact]
    public void BuyUnlocksWithEnoughCoinsAndWarnsWithout()
    {
        Preferences.Instance.Coins = 12;
        var picker = Scenes.Picker();
        picker.Next();
        Engine.Run();
        picker.BuyButton();
        Engine.Run();
        // 12 coins pay for player 2 at 5, leaving 7, too few for player 3 at 10.
        Assert.Equal((1, 7), (Preferences.Instance.Player_2, Preferences.Instance.Coins));
        Assert.True(picker.NextLevel.interactable);
        picker.Next();
        Engine.Run();
        picker.BuyButton();
        // After 95 frames the warning still shows. After 5 more, exactly 2 s, it is gone, and
        // nothing was spent.
        Engine.Seconds(1.9f);
        Assert.True(picker.Warning.activeSelf);
        Engine.Seconds(0.1f);
        Assert.False(picker.Warning.activeSelf);
        Assert.Equal((0, 7), (Preferences.Instance.Player_3, Preferences.Instance.Coins));
    }

    [Fact]
    public void SelectStoresThePlayerAndBackGoesToTheMenu()
    {
        var picker = Scenes.Picker();
        picker.Next();
        // Select needs no frame: it stores the shown index, 1 after Next, and scene 3 is loaded at
        // once.
        picker.Select();
        Assert.Equal((1, 3), (GameManager.Instance.Player, Application.loadedLevel));
        picker.Back();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelStartsInTheHelicopterOrAsTheDiver()
    {
        var level = Level(5);
        Assert.False(level.Diver.activeSelf || level.divercontriols.activeSelf || level.divercam.activeSelf);
        Assert.True(level.Helecopter.activeSelf && level.helecoptercontrols.activeSelf && level.helecam.activeSelf);
        Assert.True(level.slider.activeSelf && level.hightbtn.activeSelf);
        Assert.Equal(level.Points[4].position, level.Helecopter.transform.position);
        Assert.Equal(level.Points[4].rotation, level.Helecopter.transform.rotation);
        // Level 5 spawns at Points[4], height 250 and yaw 180, and its jump height is expected to
        // be 1200.
        Assert.Equal(1200, GameManager.Instance.efectivehight);

        level = Level(2);
        Assert.False(level.Helecopter.activeSelf || level.slider.activeSelf);
        Assert.Equal(level.Points[1].position, level.Diver.transform.position);
        Assert.True(level.divercontriols.activeSelf && level.divercam.activeSelf);
        // Level 2 skips the helicopter: the diver waits at Points[1] with the jump button already
        // shown.
        Assert.True(level.jumpButton.activeSelf && level.disbtn.activeSelf);
    }

    [Fact]
    public void HeightShowsTheClimbAndTheJumpButtonFromTheJumpHeight()
    {
        var level = Level(4);
        var helicopter = level.Helecopter.transform;
        Assert.Equal(300, helicopter.position.y);
        // Level 4 starts at 300. The button appears from 1000, where the text shows the 700 m
        // climbed.
        helicopter.position = new Vector3(0, 999, 0);
        Engine.Run();
        Assert.False(level.jumpButton.activeSelf);
        helicopter.position = new Vector3(0, 1000, 0);
        Engine.Run();
        Assert.True(level.jumpButton.activeSelf);
        Assert.Equal("700 m", level.height.text);
        level.Diver.GetComponent<SkyDiver>().jump();
        Engine.Run();
        Assert.False(level.jumpButton.activeSelf);

        level = Level(4, scene: 4);
        // Scene 4 shows the height itself with the fraction dropped: 123.5 reads 123 m, not 124.
        level.Helecopter.transform.position = new Vector3(0, 123.5f, 0);
        Engine.Run();
        Assert.Equal("123 m", level.height.text);
        Assert.True(level.Diver.activeSelf && level.jumpButton.activeSelf);
    }

    [Fact]
    public void JumpSwapsTheHelicopterForTheDiverOnceOrDropsTheDiverInPlace()
    {
        var level = Level(5);
        var fade = Fader.Instance.GetComponent<CanvasGroup>();
        var helicopter = level.Helecopter.transform;
        var diver = level.Diver.transform;
        diver.GetComponent<SkyDiver>().jump();
        Engine.Run();
        Assert.False(GameManager.Instance.isjump);
        // After 26 frames the screen is fading and the diver is still hidden. After 51, the
        // helicopter's parts have been swapped for the diver's, at its position and yaw. By 151
        // the fade is clear again.
        Engine.Seconds(0.5f);
        Assert.True(fade.alpha > 0 && !level.Diver.activeSelf);
        Engine.Seconds(0.5f);
        Assert.False(level.Helecopter.activeSelf || level.helecoptercontrols.activeSelf || level.helecam.activeSelf);
        Assert.True(level.Diver.activeSelf && level.divercontriols.activeSelf && level.divercam.activeSelf);
        Assert.False(diver.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(helicopter.position, diver.position);
        Assert.Equal(helicopter.localEulerAngles.y, diver.localEulerAngles.y, 3);
        Engine.Seconds(0.5f);
        // Engine.Run adds no gravity, so this fall comes from the velocity that the scripts give
        // the diver.
        Assert.True(diver.position.y < helicopter.position.y - 2);
        Engine.Seconds(1.5f);
        Assert.Equal(0, fade.alpha, 3);

        level = Level(1);
        Jump(level);
        Assert.True(level.Diver.activeSelf && !level.Helecopter.activeSelf);

        level = Level(2);
        var z = level.Diver.transform.position.z;
        level.Diver.GetComponent<SkyDiver>().jump();
        Assert.False(level.Diver.GetComponent<Rigidbody>().isKinematic);
        Assert.True(level.Diver.GetComponent<Animator>().enabled);
        // A jump in place takes effect without a frame: the body turns dynamic, the Animator is
        // switched on and the diver moves 5 back along z.
        Assert.Equal(z - 5, level.Diver.transform.position.z);
        Assert.False(GameManager.Instance.isjump || level.Helecopter.activeSelf);
    }

    [Fact]
    public void OxygenDrainsWhileDivingAndLosesTheLevelAtZero()
    {
        var level = Level(6);
        Engine.Run(10);
        // Ten frames before the jump leave the value at its full 10000.
        Assert.Equal(10000, level.s.value);
        Jump(level);
        var before = level.s.value;
        Engine.Run();
        // After the jump, one frame takes 540 × 0.02 = 10.8.
        Assert.Equal(before - 540 * Time.deltaTime, level.s.value, 2);
        level.s.value = 5000;
        GameManager.Instance.oxigen = true;
        Engine.Run();
        // With the flag set, 5000 gains 1000 and loses the frame's 10.8, giving 5989.2, and the
        // flag is cleared.
        Assert.Equal(5989.2f, level.s.value, 2);
        Assert.False(GameManager.Instance.oxigen);
        level.s.value = 9500;
        GameManager.Instance.oxigen = true;
        Engine.Run();
        // 9500 + 1000 - 10.8 would pass 10000, so the value is held at 10000.
        Assert.Equal(10000, level.s.value);
        level.s.value = 9;
        Engine.Run();
        // 9 - 10.8 drops below 0, which is expected to set GameStatus to Loose and show
        // LevelFailed.
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.True(level.GetComponent<GameControl>().LevelFailed.activeSelf);
    }

    [Fact]
    public void HelicopterStickAndButtonsSetTheirFlags()
    {
        var level = Level(5);
        var stick = level.helecoptercontrols.GetComponent<HeliTouchController>();
        Input.SetAxis("Vertical", 1);
        Engine.Run();
        Assert.True(stick.forward);
        Input.SetAxis("Horizontal", 0.6f);
        Engine.Run();
        // Horizontal 0.6 adds leanright while forward still holds.
        Assert.True(stick.forward && stick.leanright);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", -1);
        Engine.Run();
        Assert.True(stick.backward && !stick.forward);
        Input.SetAxis("Vertical", 0);
        Engine.Run();
        Assert.False(stick.forward || stick.backward || stick.leanleft || stick.leanright);

        var body = level.Helecopter.GetComponent<Rigidbody>();
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
        stick.UpPressed();
        stick.DownPressed();
        stick.LeftPressed();
        stick.RightPressed();
        Assert.True(stick.moveup && stick.movedown && stick.left && stick.right);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        stick.UpPressedUp();
        stick.DownPressedUp();
        stick.LeftPressedUp();
        stick.RightPressedUp();
        Assert.False(stick.moveup || stick.movedown || stick.left || stick.right);
    }

    [Fact]
    public void DiverVelocityAndTiltFollowTheInputAndTheDistance()
    {
        var level = Level(2);
        var diver = level.Diver.GetComponent<SkyDiver>();
        var body = level.Diver.GetComponent<Rigidbody>();
        var t = level.Diver.transform;
        // Sets the velocity in the diver's local space as it is before the physics step.
        void Moves(float x, float y, float z)
        {
            // The expected value is taken before the frame, because the same frame also turns the
            // diver.
            var expected = t.TransformDirection(x, y, z);
            Engine.Run();
            Assert.Equal(expected, body.velocity);
        }
        t.position = new Vector3(0, 400, 0);
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Engine.Run();
        // With both axes at 1 the local velocity is (20, -5, 8), and with boost it is (4, -10, 4).
        Moves(20, -5, 8);
        diver.boost = true;
        Moves(4, -10, 4);
        diver.boost = false;
        Engine.Run(40);
        // Forty more frames bring the tilt to 30 on x and 60 on z, while the yaw stays at the
        // spawn's 45.
        Assert.Equal(new Vector3(30, 45, 60), t.localEulerAngles);

        diver.OpenParachute();
        Engine.Seconds(2.6f);
        // 2.6 s is past the 2.5 s opening. The tilt then settles to -10 on x and z, read back as
        // 350.
        Assert.Equal(new Vector3(350, 45, 350), t.localEulerAngles);
        // Under the canopy both axes give 400 / 30, about 13.33, and Vertical -1 brings z to 0.
        Moves(400f / 30, -2.5f, 400f / 30);
        Input.SetAxis("Vertical", -1);
        Engine.Run();
        Moves(400f / 30, -2.5f, 0);

        diver.MobileControls = true;
        TCKTilt.forwardAxis = 0.25f;
        TCKTilt.sidewaysAxis = 0.5f;
        TCKInput.SetAxis("dPad", AxisType.X, 0.5f);
        TCKInput.SetAxis("dPad", AxisType.Y, 0.25f);
        Engine.Run();
        // With MobileControls on, the tilt and dPad values set above give 10 on x and on z, three
        // quarters of 400 / 30.
        Moves(10, -2.5f, 0.75f * 400 / 30);
    }

    [Fact]
    public void ParachuteOpensAfterTwoAndAHalfSeconds()
    {
        var level = Level(2);
        var diver = level.Diver.GetComponent<SkyDiver>();
        var button = GameObject.FindGameObjectWithTag("MC").GetComponent<GameMenu>().ParaButton;
        var camera = level.divercam.GetComponent<RCCCarCamera>();
        diver.OpenParachute();
        Engine.Seconds(2.4f);
        // At 120 frames nothing is open and the button still shows. At 125 frames, 2.5 s, all
        // three canopies are open and the MC menu's button is hidden.
        Assert.False(GameManager.Instance.Parachute || diver.Parachute.Any(p => p.activeSelf));
        Assert.True(button.activeSelf);
        Engine.Seconds(0.1f);
        Assert.True(GameManager.Instance.Parachute && diver.Parachute.All(p => p.activeSelf));
        Assert.False(button.activeSelf);
        // The camera values differ between level 2, which starts as the diver, and level 5,
        // entered from the helicopter.
        Assert.Equal((7.75f, 10f, 4f), (camera.distance, camera.height, camera.heightOffset));

        level = Level(5);
        Jump(level);
        level.Diver.GetComponent<SkyDiver>().OpenParachute();
        Engine.Seconds(2.5f);
        camera = level.divercam.GetComponent<RCCCarCamera>();
        Assert.Equal((10f, 5.5f, 4f), (camera.distance, camera.height, camera.heightOffset));
    }

    [Fact]
    public void ResetLevelsTheDiver()
    {
        var level = Level(2);
        var diver = level.Diver.GetComponent<SkyDiver>();
        var t = level.Diver.transform;
        t.localEulerAngles = new Vector3(20, 90, 30);
        diver.ResetAngles();
        // ResetAngles zeroes x and z and keeps the yaw.
        Assert.Equal(new Vector3(0, 90, 0), t.localEulerAngles);
        diver.reset = true;
        Input.SetAxis("Horizontal", 1);
        Engine.Run(10);
        // With reset set and Horizontal at 1, ten frames leave z at 2 degrees.
        Assert.Equal(2, t.localEulerAngles.z);
    }
}
