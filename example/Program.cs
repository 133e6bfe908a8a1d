/*
 * Runs the character picker, then plays one level. In the picker it browses to the locked second
 * player, fails to buy it, steps back and selects the first player. In the level, a start in the
 * helicopter pushes the stick, climbs until the jump button appears and jumps; otherwise the diver
 * jumps in place. Both paths then dive with the stick held and open the parachute. Every input is
 * followed by Engine.Run or Engine.Seconds, since Awake, Start, Update and coroutines only run
 * inside those frames.
 */
using System;
using UnityEngine;

// Plays Unity's part: loads the game's scenes in order, runs their frames and gives the input that a
// player would, printing what the scripts set. Usage: dotnet run --project example -- [LEVEL 1-6]
var level = args.Length > 0 ? int.Parse(args[0]) : 5;

var picker = Scenes.Picker();
Engine.Run();
Console.WriteLine($"Picker: {picker.Coins.text} coins saved, Previous shown: {picker.PrevBtn.activeSelf}");
picker.Next();
Engine.Run();
Console.WriteLine($"Next: Buy for {picker.Buy_Price.text} coins, Play enabled: {picker.NextLevel.interactable}");
// PlayerPrefs are held in memory and start empty in each run, so the saved coins are 0 and the
// price of 5 shown after Next can't be paid.
picker.BuyButton();
Engine.Run();
Console.WriteLine($"Buy: too few coins, warning shown: {picker.Warning.activeSelf}");
picker.Previous();
Engine.Run();
picker.Select();
Console.WriteLine($"Select: player {GameManager.Instance.Player}, scene {Application.loadedLevel} loaded");

GameManager.Instance.CurrentLevel = level;
// 5 is the scene index, not the level. The level number goes through GameManager, and it is set
// above so that it is there before the first frame reads it.
var scene = Scenes.Level(5);
Engine.Run();
var diver = scene.Diver.GetComponent<SkyDiver>();
if (scene.Helecopter.activeSelf)
{
    var helicopter = scene.Helecopter.GetComponent<Rigidbody>();
    var stick = scene.helecoptercontrols.GetComponent<HeliTouchController>();
    Console.WriteLine($"Level {level}: helicopter at {helicopter.transform.position}");
    Input.SetAxis("Vertical", 1);
    Engine.Seconds(1);
    Console.WriteLine($"Stick forward: forward {stick.forward}, backward {stick.backward}");
    Input.SetAxis("Vertical", 0);
    stick.UpPressed();
    // UpPressed lifts the FreezeAll constraint, and Engine.Run moves a body by its velocity alone,
    // so the helicopter climbs 2 units a frame until the jump button shows.
    helicopter.velocity = new Vector3(0, 100, 0);
    while (!scene.jumpButton.activeSelf) Engine.Run();
    stick.UpPressedUp();
    helicopter.velocity = Vector3.zero;
    Console.WriteLine($"Climb: {scene.height.text}, jump button shown");
    diver.jump();
    Engine.Seconds(2.5f);
    Console.WriteLine($"Jump: helicopter active {scene.Helecopter.activeSelf}, diver active {scene.Diver.activeSelf} "
        + $"at {diver.transform.position}, fade {Fader.Instance.GetComponent<CanvasGroup>().alpha}");
}
else
{
    Console.WriteLine($"Level {level}: diver at {diver.transform.position}");
    diver.jump();
    Engine.Run();
    Console.WriteLine($"Jump: diver at {diver.transform.position}");
}

Input.SetAxis("Horizontal", 0.5f);
Input.SetAxis("Vertical", 1);
Engine.Seconds(2);
var body = diver.GetComponent<Rigidbody>();
Console.WriteLine($"Dive: diver at {diver.transform.position}, velocity {body.velocity}");
diver.OpenParachute();
Engine.Seconds(3);
var camera = scene.divercam.GetComponent<RCCCarCamera>();
Console.WriteLine($"Parachute: velocity {body.velocity}, camera distance {camera.distance}, height {camera.height}");
// GameStatus is null until a script sets it, as on a loss, so ?? prints "playing" in its place.
Console.WriteLine($"Oxygen: {scene.s.value}, GameStatus: {GameManager.Instance.GameStatus ?? "playing"}");
