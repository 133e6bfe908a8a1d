/*
 * Sets up each level's player, either the helicopter or the diver, with matching controls, camera
 * and buttons, then tracks height and oxygen each frame. Start reads the level from GameManager,
 * hides every optional object, switches on the set that level needs and places the player at its
 * spawn point; scene index 4 only records the helicopter's starting height. Update shows the jump
 * button once the helicopter has climbed high enough, and when GameManager.isjump is raised it
 * starts fadeout, which swaps the helicopter for the diver under a screen fade. Oxygen drains,
 * refills from GameManager.oxigen and ends the run at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ObjectResetter : MonoBehaviour {
    public GameObject Diver;
    public GameObject Helecopter;
    public GameObject divercontriols;
    public GameObject helecoptercontrols;
    public GameObject divercam;
    public GameObject helecam;
    public GameObject divercontrol2;
    public GameObject slider;
    public GameObject disbtn;
    public GameObject hightbtn;
    GameObject player;
    GameObject controls;
    GameObject currentcam;
    public Text height;
    public Slider s;
    public GameObject jumpButton;
    /// <summary>
    /// Height above the spawn point at which the jump button appears; set only in the helicopter
    /// levels.
    /// </summary>
    private float maxhight;
    int Current;
    [Header ("Spawn Points")]
    public Transform[] Points;
    /// <summary>
    /// The helicopter's y at spawn; height readouts subtract it, so the display starts at 0 m.
    /// </summary>
    private float dis;
    float hight;
    bool jumppress;
    // Use this for initialization
    void Start () {
        // Every scene except index 4 configures a level here; CurrentLevel must be 1 to 6, because
        // any other value leaves player, controls and currentcam null after the switch.
        if (Application.loadedLevel != 4) {
            Current = GameManager.Instance.CurrentLevel;
            // Everything optional is hidden first, so each case below only switches on what its
            // level uses.
            Helecopter.SetActive(false);
            Diver.SetActive(false);
            divercontriols.SetActive(false);
            helecoptercontrols.SetActive(false);
            divercontrol2.SetActive(false);
            helecam.SetActive(false);
            divercam.SetActive(false);
            jumpButton.SetActive(false);
            s = slider.GetComponent<Slider>();
            slider.SetActive(false);
            disbtn.SetActive(false);
            hightbtn.SetActive(false);

            switch (Current) {
                case 1:
                    controls = helecoptercontrols;
                    currentcam = helecam;
                    player = Helecopter;
                    maxhight = 1200f;
                    GameManager.Instance.efectivehight = 500;
                    hightbtn.SetActive(true);
                    break;
                // Levels 2 and 3 start as the diver, so no height limit or efectivehight is set
                // and the jump button is shown from the start.
                case 2:
                    player = Diver;
                    controls = divercontriols;
                    currentcam = divercam;
                    divercontrol2.SetActive(true);
                    jumpButton.SetActive(true);
                    disbtn.SetActive(true);
                    break;
                case 3:
                    player = Diver;
                    controls = divercontriols;
                    currentcam = divercam;
                    divercontrol2.SetActive(true);
                    jumpButton.SetActive(true);
                    disbtn.SetActive(true);
                    break;
                case 4:
                    controls = helecoptercontrols;
                    currentcam = helecam;
                    player = Helecopter;
                    maxhight = 700f;
                    hightbtn.SetActive(true);
                    GameManager.Instance.efectivehight = 1100;
                    break;
                // Levels 5 and 6 also show the oxygen slider.
                case 5:
                    player = Helecopter;
                    controls = helecoptercontrols;
                    currentcam = helecam;
                    maxhight = 1000f;
                    GameManager.Instance.efectivehight = 1200;
                    hightbtn.SetActive(true);
                    slider.SetActive(true);
                    break;
                case 6:
                    player = Helecopter;
                    controls = helecoptercontrols;
                    currentcam = helecam;
                    maxhight = 1200f;
                    hightbtn.SetActive(true);
                    GameManager.Instance.efectivehight = 1400;
                    slider.SetActive(true);
                    break;
            }
            player.SetActive(true);
            // The player is moved to its spawn point before dis is read, so height is measured
            // from the spawn point rather than from where the object sat in the scene.
            SpawnPlayer();
            if (player == Helecopter) {
                dis = player.transform.position.y;
            }
            controls.SetActive(true);
            currentcam.SetActive(true);
        }
        if (Application.loadedLevel == 4) {
            dis = Helecopter.transform.position.y;
        }             
    }
    // Update is called once per frame
    void Update () {
        if (Application.loadedLevel == 4) {
            // Height above the starting y; the cast below truncates, so 12.9 shows as "12 m".
            hight = Helecopter.transform.position.y - dis;
            // Convert the float to an int
            int hightInt = (int)hight;

            // Update the UI text with our updated integer
            height.text = hightInt.ToString() + " m";
        }
        if (Application.loadedLevel != 4) {
            // fadeout clears isjump as it starts, so this branch runs once a jump. jumppress keeps
            // the jump button hidden for the rest of the run.
            if (GameManager.Instance.isjump) {
                Fader.Instance.FadeIn (1f);
                jumppress = true;
                StartCoroutine(fadeout());
            }
            if(player == Helecopter) {
                hight = player.transform.position.y - dis;
                // Convert the float to an int
                int hightInt = (int)hight;

                // Update the UI text with our updated integer
                height.text = hightInt.ToString() + " m";
                // Example: level 4 has maxhight 700, so the button shows from 700 m up; after a
                // jump, jumppress keeps it hidden at any height.
                if (hight >= maxhight && jumppress == false) {
                    jumpButton.SetActive(true);
                }
                else
                {
                    jumpButton.SetActive(false);
                }
            }
            // Oxygen drains per second, as 5 and 9 a frame did at 60 fps: level 5 loses 300 a second
            // and level 6 loses 540, so a full 10000 lasts about 33 s or 18.5 s on any device.
            if (GameManager.Instance.CurrentLevel == 5 && Diver.activeSelf) {
                // Diver.activeSelf means the drain only starts once the jump has swapped in the
                // diver.
                s.value -= 5 * 60 * Time.deltaTime;
            }
            if (GameManager.Instance.CurrentLevel == 6 && Diver.activeSelf) {
                s.value -= 9 * 60 * Time.deltaTime;
            }
            // oxigen is a one-shot flag: clearing it here makes each pickup add 1000 once, capped
            // at 10000, so 9500 becomes 10000, not 10500.
            if (GameManager.Instance.oxigen == true) {
                GameManager.Instance.oxigen = false;
                s.value += 1000;
                if (s.value > 10000) {
                    s.value = 10000;
                }
            }
            // Empty oxygen marks the run lost and hands over to the GameControl on this object to
            // resolve the level.
            if (s.value <= 0) {
                GameManager.Instance.GameStatus = "Loose";
                gameObject.GetComponent<GameControl>().LevelCheck();
            }
        }
    }

    /// <summary>
    /// Paced against the 1 s fade: isjump is cleared first so Update does not start a second copy
    /// next frame; once the screen has faded, the diver takes the helicopter's position and
    /// orientation with animation and physics on, and the diver controls, camera and distance
    /// button replace the helicopter ones; a second later the fade is reversed.
    /// </summary>
    IEnumerator fadeout () {
        GameManager.Instance.isjump = false;
        yield return new WaitForSeconds (1f);
        Helecopter.SetActive(false);
        Diver.SetActive(true);
        Diver.GetComponent<Animator>().enabled = true;
        Diver.GetComponent<Rigidbody>().isKinematic = false;
        Diver.transform.position = Helecopter.transform.position;
        Diver.transform.localEulerAngles = Helecopter.transform.localEulerAngles;
        divercontriols.SetActive(true);
        helecoptercontrols.SetActive(false);
        divercontrol2.SetActive(true);
        helecam.SetActive(false);
        divercam.SetActive(true);
        disbtn.SetActive(true);
        hightbtn.SetActive(false);
        yield return new WaitForSeconds (1f);
        Fader.Instance.FadeOut(1f);
    }

    /// <summary>
    /// Points is indexed by level, so level 1 uses Points[0], and the array needs at least as many
    /// entries as the highest level.
    /// </summary>
    void SpawnPlayer () {
        player.transform.position = Points [Current-1].position;
        player.transform.rotation = Points [Current-1].rotation;
    }
}
