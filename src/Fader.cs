/*
 * Moves a CanvasGroup's alpha linearly from one end to the other over the given seconds, one step
 * per frame in a coroutine. Awake must run first, to set Instance and find the group.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The full-screen fade overlay. FadeIn covers the screen, FadeOut clears it.
/// </summary>
public class Fader : MonoBehaviour {
    public static Fader Instance;

    CanvasGroup group;

    void Awake () {
        Instance = this;
        group = GetComponent<CanvasGroup> ();
    }

    public void FadeIn (float seconds) {
        StartCoroutine (Fade (0, 1, seconds));
    }

    public void FadeOut (float seconds) {
        StartCoroutine (Fade (1, 0, seconds));
    }

    IEnumerator Fade (float from, float to, float seconds) {
        for (float t = 0; t < seconds; t += Time.deltaTime) {
            group.alpha = Mathf.Lerp (from, to, t / seconds);
            yield return null;
        }
        group.alpha = to;
    }
}
