/*
 * Holds a timed round's state: a target value, a countdown, a Y position and a fade capped at
 * Fade_Max.
 */
using Microsoft.Xna.Framework;

namespace Dont_Give_Me_Cooties
{
    class minigame
    {
        public bool Active = false;
        public bool Big = false;
        public int Toggle = 0;
        public float Target = 0;
        public float Time = 0;
        public float Time_Max = 600;
        public float Y = 500;
        public float Fade = 0;
        public float Fade_Max = 30;
        #region Public Methods

        public minigame()
        {
            Active = false;
        }

        /// <summary>
        /// Starts an active round with Time full at Time_Max, 600 by default.
        /// </summary>
        public minigame(float target)
        {
            Target = target;
            Active = true;
            Time = Time_Max;
        }
        #endregion
    }
}
