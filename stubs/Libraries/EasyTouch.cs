// Stand-in for EasyTouch (HedgehogTeam.EasyTouch) and its on-screen controls (ETCInput): one finger,
// fed by the start, raises the touch events each frame; the joystick and buttons answer what the
// start set.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position, deltaPosition;
        public GameObject pickedObject;
        /// <summary>The finger's world point, at depth z.</summary>
        public Vector3 GetTouchToWorldPoint(float z) => new Vector3(position.x, position.y, z);
    }

    public static class EasyTouch
    {
        public delegate void TouchHandler(Gesture gesture);
        public static event TouchHandler On_TouchStart, On_TouchDown, On_TouchUp;

        static bool down, fresh, lifting, hooked;
        static Vector2 at, last;

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.updated += Update;
        }

        /// <summary>The finger goes down at world point (x, y).</summary>
        public static void Touch(float x, float y)
        {
            Hook();
            down = fresh = true;
            lifting = false;
            at = last = new Vector2(x, y);
        }

        public static void Drag(float x, float y) => at = new Vector2(x, y);
        public static void Release() => lifting = down;

        static void Update()
        {
            if (!down) return;
            var g = new Gesture { position = at, deltaPosition = at - last };
            if (Physics.Raycast(new Vector3(at.x, at.y, -1000), Vector3.forward, out RaycastHit hit, 2000)) g.pickedObject = hit.collider.gameObject;
            last = at;
            if (fresh)
            {
                fresh = false;
                On_TouchStart?.Invoke(g);
                On_TouchDown?.Invoke(g);
            }
            else if (!lifting) On_TouchDown?.Invoke(g);
            if (lifting)
            {
                down = lifting = false;
                On_TouchUp?.Invoke(g);
            }
        }
    }
}

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly HashSet<string> pressed = new HashSet<string>();
    static bool hooked;

    public static void SetAxis(string name, float value) => axes[name] = value;

    /// <summary>The button is down during the next frame.</summary>
    public static void Press(string name)
    {
        if (!hooked) { hooked = true; Engine.updated += () => pressed.Clear(); }
        pressed.Add(name);
    }

    public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
    public static bool GetButton(string name) => pressed.Contains(name);
    public static bool GetButtonDown(string name) => pressed.Contains(name);
}
