/*
 * Builds a short typed string, such as a high-score name, from key releases. Each frame Update
 * walks a fixed list of letter keys and backspace. It asks CheckKey whether each key was held in
 * Game1's previous keyboard snapshot and is up in the current one, and hands the first such key to
 * AddKeyToText. AddKeyToText appends a lowercase letter, or an uppercase one while either Shift is
 * held, and backspace deletes the last character. Both Game1 snapshots must be refreshed every
 * frame before Update runs, otherwise a release is missed or seen twice.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Crossfire
{
    class KeyboardInput
    {
        /// <summary>
        /// Only AddKeyToText changes this; it starts empty and never holds more than 12 characters,
        /// since letters are refused once the length reaches 12.
        /// </summary>
        private string text = "";
        public string Text { get { return text; } }

        /// <summary>
        /// Order decides which key wins when several are released in the same frame: letters are
        /// checked before Back, and A before Z.
        /// </summary>
        Keys[] keysToCheck = new Keys[] { Keys.A, //!< All letters of the alphabet as well as the backspace key.
                                          Keys.B,
                                          Keys.C,
                                          Keys.D,
                                          Keys.E,
                                          Keys.F,
                                          Keys.G,
                                          Keys.H,
                                          Keys.I,
                                          Keys.J,
                                          Keys.K,
                                          Keys.L,
                                          Keys.M,
                                          Keys.N,
                                          Keys.O,
                                          Keys.P,
                                          Keys.Q,
                                          Keys.R,
                                          Keys.S,
                                          Keys.T,
                                          Keys.U,
                                          Keys.V,
                                          Keys.W,
                                          Keys.X,
                                          Keys.Y,
                                          Keys.Z,
                                          Keys.Back};

        /// <summary>
        /// Handles at most one key per call; a second key released in the same frame is dropped
        /// rather than queued, and is not seen on later frames once the snapshots move on.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            foreach (Keys key in keysToCheck)
            {
                if (CheckKey(key))
                {
                    AddKeyToText(key); //!< Adds all the keyboard inputs to the text.
                    return;
                }
            }
        }

        /// <param name="key">Keyboard key</param>
        private void AddKeyToText(Keys key)
        { //!<When the keyboard is instructed to add a key to the text it splits it up into cases before running.
            string add = "";

            // Backspace is exempt so a full name can still be shortened; for example
            // "abcdefghijkl" plus A stays as it is, while Back gives "abcdefghijk".
            if (text.Length >= 12 && key != Keys.Back)
                return; //!< Does not allow more than 12 letters in a current HighScore name.

            switch (key)
            {
                case Keys.A:
                    add = add + "a";
                    break;
                case Keys.B:
                    add = add + "b";
                    break;
                case Keys.C:
                    add = add + "c";
                    break;
                case Keys.D:
                    add = add + "d";
                    break;
                case Keys.E:
                    add = add + "e";
                    break;
                case Keys.F:
                    add = add + "f";
                    break;
                case Keys.G:
                    add = add + "g";
                    break;
                case Keys.H:
                    add = add + "h";
                    break;
                case Keys.I:
                    add = add + "i";
                    break;
                case Keys.J:
                    add = add + "j";
                    break;
                case Keys.K:
                    add = add + "k";
                    break;
                case Keys.L:
                    add = add + "l";
                    break;
                case Keys.M:
                    add = add + "m";
                    break;
                case Keys.N:
                    add = add + "n";
                    break;
                case Keys.O:
                    add = add + "o";
                    break;
                case Keys.P:
                    add = add + "p";
                    break;
                case Keys.Q:
                    add = add + "q";
                    break;
                case Keys.R:
                    add = add + "r";
                    break;
                case Keys.S:
                    add = add + "s";
                    break;
                case Keys.T:
                    add = add + "t";
                    break;
                case Keys.U:
                    add = add + "u";
                    break;
                case Keys.V:
                    add = add + "v";
                    break;
                case Keys.W:
                    add = add + "w";
                    break;
                case Keys.X:
                    add = add + "x";
                    break;
                case Keys.Y:
                    add = add + "y";
                    break;
                case Keys.Z:
                    add = add + "z";
                    break;
                case Keys.Back:
                    // Returns early so the Shift check and append below are skipped; on an empty
                    // string Back does nothing instead of calling Remove with -1.
                    if (text.Length != 0) text = text.Remove(text.Length - 1);
                    return;
            }

            // Shift is read from the current snapshot at the moment the letter is released, so
            // holding Shift while pressing and letting go of A yields "A".
            if (Game1.mCurrentKeyboardState.IsKeyDown(Keys.RightShift) || Game1.mCurrentKeyboardState.IsKeyDown(Keys.LeftShift))
                add = add.ToUpper();

            text = text + add;
        }

        /// <summary>
        /// Checks each time the keyboard is used
        /// </summary>
        /// <param name="theKey">Keyboard key</param>
        private bool CheckKey(Keys theKey)
        {
            // True only on the frame of release, with the key down in the previous snapshot and up
            // in the current one. Holding a key therefore adds nothing until it is let go, and one
            // press adds one character.
            return Game1.mPreviousKeyboardState.IsKeyDown(theKey) && Game1.mCurrentKeyboardState.IsKeyUp(theKey);
        }
    }
}
