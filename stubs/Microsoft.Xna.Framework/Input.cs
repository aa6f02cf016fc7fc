// Stand-in for XNA Framework 3.1: keyboard and game pad. Game.Run hands them the key names of the
// current input line; the word Back holds player one's game-pad Back button.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        A, B, R, D1, D2, F1, F2, F3, F4, F5, F6, F7, Escape, Space, Up, Down, Left, Right
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    public static class Keyboard
    {
        static HashSet<Keys> held = new HashSet<Keys>();

        /// <summary>
        /// Holds the keys named among the words; a word that names no key is ignored.
        /// </summary>
        internal static void Hold(string[] words)
        {
            held = new HashSet<Keys>();
            foreach (string word in words)
                if (Enum.IsDefined(typeof(Keys), word))
                    held.Add(Enum.Parse<Keys>(word));
        }

        public static KeyboardState GetState()
        {
            return new KeyboardState(held);
        }
    }

    public struct KeyboardState
    {
        readonly HashSet<Keys> held;

        internal KeyboardState(HashSet<Keys> held)
        {
            this.held = held;
        }

        public bool IsKeyDown(Keys key)
        {
            return held.Contains(key);
        }
    }

    public static class GamePad
    {
        static ButtonState back;

        internal static void HoldBack(bool held)
        {
            back = held ? ButtonState.Pressed : ButtonState.Released;
        }

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(new GamePadButtons(back));
        }
    }

    public struct GamePadState
    {
        internal GamePadState(GamePadButtons buttons)
        {
            Buttons = buttons;
        }

        public GamePadButtons Buttons { get; }
    }

    public struct GamePadButtons
    {
        internal GamePadButtons(ButtonState back)
        {
            Back = back;
        }

        public ButtonState Back { get; }
    }
}
