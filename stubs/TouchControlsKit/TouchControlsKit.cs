// Replacement for Touch Controls Kit: on-screen controllers read from the touches, the manager that updates
// them, InputManager to read them by name, and the 2D demo player's facing.
using System.Collections.Generic;
using UnityEngine;

namespace TouchControlsKit
{
    public enum ControllerType { Joystick, SteeringWheel, Button }

    // One on-screen control; `area` is its rect as fractions of the screen, origin bottom left.
    public class TouchController : MonoBehaviour
    {
        public string myName = "controller";
        public ControllerType type;
        public Rect area = new Rect(0f, 0f, 0.2f, 0.2f);
        internal Rect pixels;
        internal int finger = -1;
        internal Vector2 axis;
        internal bool pressed, down;

        public void CalculationSizeAndPosition()
        {
            pixels = new Rect(area.x * Screen.width, area.y * Screen.height, area.width * Screen.width, area.height * Screen.height);
        }

        internal void UpdateFromTouches(Touch[] touches)
        {
            bool wasPressed = pressed;
            int found = -1;
            for (int i = 0; i < touches.Length; i++)
            {
                var t = touches[i];
                bool ends = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
                if (finger == t.fingerId && !ends) found = i;
                else if (finger < 0 && t.phase == TouchPhase.Began && pixels.Contains(t.position)) found = i;
            }
            if (found < 0) { finger = -1; pressed = false; axis = Vector2.zero; }
            else
            {
                finger = touches[found].fingerId;
                pressed = true;
                Vector2 offset = touches[found].position - pixels.center;
                axis = new Vector2(offset.x / (pixels.width / 2f), offset.y / (pixels.height / 2f));
                if (type == ControllerType.SteeringWheel) axis.y = 0f;
                axis = Vector2.ClampMagnitude(axis, 1f);
            }
            down = pressed && !wasPressed;
        }
    }

    public abstract class TouchManagerBase : MonoBehaviour
    {
        protected static TouchController[] controllers = new TouchController[0];
        protected static int controllersCount;

        protected void TouchManagerSetup()
        {
            controllers = FindObjectsOfType<TouchController>();
            controllersCount = controllers.Length;
            InputManager.controllers.Clear();
            foreach (var c in controllers) { InputManager.controllers[c.myName] = c; c.CalculationSizeAndPosition(); }
        }

        protected void FinalUpdate(int touchCount)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < controllersCount; i++)
                if (controllers[i]) controllers[i].UpdateFromTouches(touches);
        }
    }

    public static class InputManager
    {
        internal static readonly Dictionary<string, TouchController> controllers = new Dictionary<string, TouchController>();

        public static float GetAxis(string controllerName, string axisName)
        {
            if (!controllers.TryGetValue(controllerName, out TouchController c) || !c) return 0f;
            return axisName == "Horizontal" ? c.axis.x : axisName == "Vertical" ? c.axis.y : 0f;
        }
        public static bool GetButtonDown(string buttonName)
        {
            return controllers.TryGetValue(buttonName, out TouchController c) && c && c.down;
        }
    }

    // The demo player: faces the way its joystick last pointed.
    public class TwoDPlayerControl : MonoBehaviour
    {
        public bool facingRight = true;
        public string joystickName = "moveJoystick";

        void Update()
        {
            float h = InputManager.GetAxis(joystickName, "Horizontal");
            if (h > 0f) facingRight = true;
            else if (h < 0f) facingRight = false;
        }
    }
}
