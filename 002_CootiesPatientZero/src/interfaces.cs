/*
 * Plain data holders for the game, with no behavior: a numbered entry at a horizontal position, a
 * one- or two-part text line with current and target heights, and a figure with a mouth value and
 * current and target horizontal positions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Cooties_Patient_Zero
{
    class back
    {
        public int Number;
        public float X;
        public back(int number, float x)
        {
            Number = number;
            X = x;
        }
    }
    class text
    {
        public string Text_A;
        public string Text_B;
        public bool Active = true;
        public float Y = 790;
        public float Target_Y = 578;
        /// <summary>
        /// This is the only constructor that produces an inactive entry; the other two keep Active
        /// true.
        /// </summary>
        public text()
        {
            Active = false;
        }
        public text(string text_a)
        {
            Text_A = text_a;
        }
        public text(string text_a, string text_b)
        {
            Text_A = text_a;
            Text_B = text_b;
        }
    }
    class doctor
    {
        public float Mouth;
        public float X = 1280;
        public float Target_X = 1280;
        public doctor()
        {

        }
    }
}
