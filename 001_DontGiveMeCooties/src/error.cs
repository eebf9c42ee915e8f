/*
 * Carries one message box's title, text, button labels and icon. It also holds the target player,
 * the request and show flags, and the handle of the asynchronous call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Dont_Give_Me_Cooties
{
    class error
    {
        public string Title;
        public string Text;
        public List<string> Buttons;
        public MessageBoxIcon Alert;

        public PlayerIndex Player;
        public bool Requested = false;
        public bool Show;
        public IAsyncResult Result;
        public bool No_Load;
    }
}
