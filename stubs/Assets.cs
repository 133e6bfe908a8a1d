// A plain stand-in for the outside assets that the scripts call: Standard Assets'
// CrossPlatformInputManager, the Touch Controls Kit and Realistic Car Controller's camera. Called
// members only, and the host's side that sets the device's input.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}

namespace TouchControlsKit
{
    public enum AxisType { X, Y }

    /// <summary>The device's tilt, set by the host.</summary>
    public static class TCKTilt
    {
        public static float forwardAxis, sidewaysAxis;
    }

    /// <summary>The on-screen controls' axes.</summary>
    public static class TCKInput
    {
        static readonly Dictionary<(string, AxisType), float> axes = new Dictionary<(string, AxisType), float>();

        public static float GetAxis(string name, AxisType axis) { return axes.GetValueOrDefault((name, axis)); }

        /// <summary>The host's side: sets an axis, as a finger on the control would.</summary>
        public static void SetAxis(string name, AxisType axis, float value) { axes[(name, axis)] = value; }
    }
}

/// <summary>The follow camera: where it sits behind and above its target.</summary>
public class RCCCarCamera : MonoBehaviour
{
    public float distance, height, heightOffset;
}
