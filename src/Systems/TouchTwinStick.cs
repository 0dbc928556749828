using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace StarTrekGameAndroid.Systems
{
    /// <summary>
    /// Two virtual thumbsticks on the touch screen. A stick follows one touch from its press to its
    /// release: a new touch on the left half of the screen takes the free left stick, one on the
    /// right half the free right stick (only while updateRightStick). Each read of the touch panel
    /// ages a pressed touch to moved, so a touch counts as new by its id, not its state. Where it
    /// came down is the stick's centre; the release, or the touch gone, sets the centre back to null.
    /// </summary>
    public static class TouchTwinStick
    {
        public static Vector2? LeftThumbstickCenter;
        public static Vector2? RightThumbstickCenter;
        public static float maxLeftThumbstickDistance;
        public static float maxRightThumbstickDistance;
        public static bool updateRightStick = true;

        private static Vector2 s_LeftThumbstickPosition;
        private static Vector2 s_RightThumbstickPosition;
        private static int s_LeftTouchId = -1;
        private static int s_RightTouchId = -1;

        /// <summary>The left stick's deflection, at most 1 long; zero while it has no centre.</summary>
        public static Vector2 LeftThumbstick
        {
            get { return deflection(LeftThumbstickCenter, s_LeftThumbstickPosition, maxLeftThumbstickDistance); }
        }

        public static Vector2 RightThumbstick
        {
            get { return deflection(RightThumbstickCenter, s_RightThumbstickPosition, maxRightThumbstickDistance); }
        }

        private static Vector2 deflection(Vector2? i_Center, Vector2 i_Position, float i_MaxDistance)
        {
            if (i_Center == null)
            {
                return Vector2.Zero;
            }
            Vector2 stick = (i_Position - i_Center.Value) / i_MaxDistance;
            return stick.Length() > 1 ? Vector2.Normalize(stick) : stick;
        }

        public static void Update()
        {
            TouchCollection touches = TouchPanel.GetState();
            float halfScreenWidth = TouchPanel.DisplayWidth / 2f;
            bool leftHeld = false;
            bool rightHeld = false;
            foreach (TouchLocation touch in touches)
            {
                bool isDown = touch.State == TouchLocationState.Pressed || touch.State == TouchLocationState.Moved;
                if (touch.Id == s_LeftTouchId || touch.Id == s_RightTouchId)
                {
                    bool isLeft = touch.Id == s_LeftTouchId;
                    leftHeld |= isLeft && isDown;
                    rightHeld |= !isLeft && isDown;
                    if (isLeft)
                    {
                        s_LeftThumbstickPosition = touch.Position;
                    }
                    else
                    {
                        s_RightThumbstickPosition = touch.Position;
                    }
                }
                else if (isDown)
                {
                    if (touch.Position.X < halfScreenWidth && !leftHeld)
                    {
                        s_LeftTouchId = touch.Id;
                        LeftThumbstickCenter = s_LeftThumbstickPosition = touch.Position;
                        leftHeld = true;
                    }
                    else if (touch.Position.X >= halfScreenWidth && updateRightStick && !rightHeld)
                    {
                        s_RightTouchId = touch.Id;
                        RightThumbstickCenter = s_RightThumbstickPosition = touch.Position;
                        rightHeld = true;
                    }
                }
            }
            if (!leftHeld)
            {
                s_LeftTouchId = -1;
                LeftThumbstickCenter = null;
            }
            if (!rightHeld)
            {
                s_RightTouchId = -1;
                RightThumbstickCenter = null;
            }
        }
    }
}
