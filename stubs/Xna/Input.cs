// Stand-in for the XNA Framework 4.0's input: the keys held and the pointer come from the game
// window's own Windows Forms key and mouse events.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Windows virtual-key codes, as the window's key events give them.
    /// </summary>
    public enum Keys
    {
        Escape = 27,
        A = 65,
        D = 68,
        M = 77,
        W = 87,
        LeftControl = 162
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct KeyboardState
    {
        private List<Keys> _pressedKeys;

        internal KeyboardState(List<Keys> pressedKeys)
        {
            _pressedKeys = pressedKeys;
        }

        public bool IsKeyDown(Keys key)
        {
            return _pressedKeys != null && _pressedKeys.Contains(key);
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        private static List<Keys> _pressedKeys = new List<Keys>();

        public static KeyboardState GetState()
        {
            return new KeyboardState(new List<Keys>(_pressedKeys));
        }

        /// <summary>
        /// Either Ctrl key reads as LeftControl.
        /// </summary>
        internal static void SetKey(System.Windows.Forms.Keys keyCode, bool down)
        {
            Keys key = (Keys)keyCode;
            // Right Ctrl also sets LeftControl here, while XNA keeps LeftControl and RightControl
            // apart.
            if (keyCode == System.Windows.Forms.Keys.ControlKey || keyCode == System.Windows.Forms.Keys.LControlKey || keyCode == System.Windows.Forms.Keys.RControlKey)
            {
                key = Keys.LeftControl;
            }
            _pressedKeys.Remove(key);
            if (down)
            {
                _pressedKeys.Add(key);
            }
        }
    }

    public struct MouseState
    {
        private int _x;
        private int _y;
        private ButtonState _leftButton;

        internal MouseState(int x, int y, ButtonState leftButton)
        {
            _x = x;
            _y = y;
            _leftButton = leftButton;
        }

        public int X
        {
            get { return _x; }
        }

        public int Y
        {
            get { return _y; }
        }

        public ButtonState LeftButton
        {
            get { return _leftButton; }
        }
    }

    public static class Mouse
    {
        private static MouseState _state;

        public static MouseState GetState()
        {
            return _state;
        }

        internal static void SetState(int x, int y, bool leftButtonDown)
        {
            // Only the left button is kept, so right and middle presses read as Released here,
            // while XNA's MouseState also reports them.
            _state = new MouseState(x, y, leftButtonDown ? ButtonState.Pressed : ButtonState.Released);
        }
    }
}
