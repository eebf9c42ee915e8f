/*
 * Tracks the current story section and the change between sections. It holds counters, an
 * animation frame and interval, current and previous positions, and fade-in/fade-out amounts up to
 * Fade_Max.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dont_Give_Me_Cooties
{
    class section
    {
        public bool Just_Got_Cooties = false;
        /// <summary>
        /// The story starts at section 1.
        /// </summary>
        public int Number = 1;
        public int Counter = 0;
        public int Wait_To_Play = 0;

        public int Frame = 0;
        public int Interval = 0;

        public Vector2 Position;
        public Vector2 Old_Position;

        public float Fade_New = 0;
        public float Fade_Old = 0;
        public float Fade_Max = 30;
        /// <summary>
        /// The previous screen's texture, kept so it can fade out.
        /// </summary>
        public Texture2D Old_Screen;

        public Vector2 Direction;
    }
}
