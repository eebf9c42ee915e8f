/*
 * Holds a ten-slot score table with matching display strings and scales. Flags and an asynchronous
 * keyboard handle support entering a new score.
 */
using System;

namespace Dont_Give_Me_Cooties
{
    class highscore
    {
        public bool Active;
        public string[] Display = new string[10];
        public float[] Scale = new float[10];
        public bool New;
        public IAsyncResult Keyboard_Result;
        public bool Entered = false;
        #region Public Methods

        public score[] Score = new score[10];

        /// <summary>
        /// Sets only Active, and the Score slots start as null references.
        /// </summary>
        public highscore(bool active)
        {
            Active = active;
        }



        #endregion
    }
}
