// Stand-in over MonoGame's Microsoft.Xna.Framework.Input.GamePad, for the device: a real pad answers
// as MonoGame reads it. Where player one has none, the keyboard stands in for it and the pad counts
// as connected: Enter = Start, Backspace = Back, keys A B X Y = buttons, arrow keys = D-pad and full
// left-stick deflection. Tests may hold buttons, and mark the pad lost, through SetStandIn.
extern alias MonoGame;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        static Buttons held;
        static bool connected = true;

        /// <summary>For tests: the buttons held on the stand-in pad besides the keyboard's, and whether it counts as connected.</summary>
        public static void SetStandIn(Buttons buttons, bool isConnected = true)
        {
            held = buttons;
            connected = isConnected;
        }

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState real = MonoGame::Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (real.IsConnected || playerIndex != PlayerIndex.One)
                return real;
            if (!connected)
                return new GamePadState();

            KeyboardState keys = Keyboard.GetState();
            Buttons buttons = held;
            if (keys.IsKeyDown(Keys.Enter)) buttons |= Buttons.Start;
            if (keys.IsKeyDown(Keys.Back)) buttons |= Buttons.Back;
            if (keys.IsKeyDown(Keys.A)) buttons |= Buttons.A;
            if (keys.IsKeyDown(Keys.B)) buttons |= Buttons.B;
            if (keys.IsKeyDown(Keys.X)) buttons |= Buttons.X;
            if (keys.IsKeyDown(Keys.Y)) buttons |= Buttons.Y;
            if (keys.IsKeyDown(Keys.Up)) buttons |= Buttons.DPadUp;
            if (keys.IsKeyDown(Keys.Down)) buttons |= Buttons.DPadDown;
            if (keys.IsKeyDown(Keys.Left)) buttons |= Buttons.DPadLeft;
            if (keys.IsKeyDown(Keys.Right)) buttons |= Buttons.DPadRight;

            Vector2 stick = Vector2.Zero;
            if ((buttons & Buttons.DPadLeft) != 0) stick.X -= 1;
            if ((buttons & Buttons.DPadRight) != 0) stick.X += 1;
            if ((buttons & Buttons.DPadUp) != 0) stick.Y += 1;
            if ((buttons & Buttons.DPadDown) != 0) stick.Y -= 1;
            return new GamePadState(stick, Vector2.Zero, 0, 0, buttons);
        }
    }
}
