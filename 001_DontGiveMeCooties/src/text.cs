/*
 * Holds one or two strings whose Y starts at 790 with a target of 578.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dont_Give_Me_Cooties
{
    class text
    {
        public bool Active = true;
        public string Text_A;
        public string Text_B;
        public float Y = 790f;
        public float Target_Y = 578f;

        /// <summary>
        /// Only this constructor clears Active, making an empty placeholder. The others leave it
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
}
