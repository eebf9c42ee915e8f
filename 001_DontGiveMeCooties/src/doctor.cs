/*
 * Holds the doctor's horizontal position, the X it heads toward and a mouth value. Both X fields
 * start at 1280, and the constructor sets nothing more.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Dont_Give_Me_Cooties
{
    class doctor
    {
        public float X = 1280;
        public float Target_X = 1280;
        public float Mouth;

        #region Public Methods

        public doctor()
        {

        }



        #endregion
    }
}
