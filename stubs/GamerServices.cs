// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, marketplace and the
// Guide's dialogs), which MonoGame lacks; a sign-in and billing service is not rebuilt. Nobody is
// signed in, and the game stays in trial whatever SimulateTrialMode says: only a test's own call
// (the internal SimulatePurchase, through reflection) marks it bought. A message box is written to
// the console and answered from the pad of the box's player: Up/Down move the focus, A answers with
// the focused button, B answers null. The keyboard-input dialog completes with its default text.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public enum NotificationPosition { TopLeft, TopCenter, TopRight, CenterLeft, Center, CenterRight, BottomLeft, BottomCenter, BottomRight }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; internal set; }
        public bool IsGuest { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];
        public SignedInGamer this[PlayerIndex index] => gamers[(int)index];
    }

    /// <summary>An asynchronous call that is completed by Complete.</summary>
    class StandInResult : IAsyncResult
    {
        readonly ManualResetEvent done = new ManualResetEvent(false);
        public object AsyncState { get; set; }
        public object Answer;
        public WaitHandle AsyncWaitHandle => done;
        public bool CompletedSynchronously => false;
        public bool IsCompleted { get; private set; }

        public void Complete(object answer, AsyncCallback callback)
        {
            Answer = answer;
            IsCompleted = true;
            done.Set();
            callback?.Invoke(this);
        }
    }

    public static class Guide
    {
        static bool bought;
        static StandInResult box;
        static AsyncCallback boxCallback;
        static PlayerIndex boxPlayer;
        static IList<string> boxButtons;
        static int boxFocus;
        static GamePadState boxPad;
        static bool boxAnswered;
        static int? boxAnswer;

        public static bool SimulateTrialMode { get; set; }
        public static bool IsTrialMode => !bought;
        public static bool IsVisible => box != null;
        public static NotificationPosition NotificationPosition { get; set; }

        /// <summary>For tests only: marks the game bought, or in trial again.</summary>
        internal static void SimulatePurchase(bool isBought)
        {
            bought = isBought;
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            if (box != null)
                throw new InvalidOperationException("A Guide dialog is already open.");
            box = new StandInResult { AsyncState = state };
            boxCallback = callback;
            boxPlayer = player;
            boxButtons = new List<string>(buttons);
            boxFocus = focusButton;
            boxAnswered = false;
            boxPad = GamePad.GetState(player);
            Console.WriteLine("[" + icon + "] " + title + ": " + text);
            for (int i = 0; i < boxButtons.Count; i++)
                Console.WriteLine("  " + (i + 1) + ". " + boxButtons[i]);
            Console.WriteLine("  focus: " + boxButtons[boxFocus]);
            return box;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (int?)((StandInResult)result).Answer;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            StandInResult result = new StandInResult { AsyncState = state };
            Console.WriteLine(title + ": " + description + " -> " + defaultText);
            result.Complete(defaultText, callback);
            return result;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (string)((StandInResult)result).Answer;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("Sign-in is not available here.");
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("The marketplace is not available here.");
        }

        /// <summary>Answers an open message box from its player's pad; called once a frame.</summary>
        internal static void Update()
        {
            if (box == null)
                return;
            GamePadState pad = GamePad.GetState(boxPlayer);
            bool up = pad.DPad.Up == ButtonState.Pressed && boxPad.DPad.Up == ButtonState.Released;
            bool down = pad.DPad.Down == ButtonState.Pressed && boxPad.DPad.Down == ButtonState.Released;
            bool a = pad.Buttons.A == ButtonState.Pressed && boxPad.Buttons.A == ButtonState.Released;
            bool b = pad.Buttons.B == ButtonState.Pressed && boxPad.Buttons.B == ButtonState.Released;
            boxPad = pad;
            if (!boxAnswered && (up || down))
            {
                boxFocus = (boxFocus + (down ? 1 : boxButtons.Count - 1)) % boxButtons.Count;
                Console.WriteLine("  focus: " + boxButtons[boxFocus]);
            }
            else if (!boxAnswered && (a || b))
            {
                boxAnswered = true;
                boxAnswer = a ? boxFocus : (int?)null;
                Console.WriteLine("  answer: " + (a ? boxButtons[boxFocus] : "none"));
            }
            // The box closes once the answering button is let go, so the game does not see it.
            if (boxAnswered && pad.Buttons.A == ButtonState.Released && pad.Buttons.B == ButtonState.Released)
            {
                StandInResult result = box;
                box = null;
                result.Complete(boxAnswer, boxCallback);
            }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.Update();
            base.Update(gameTime);
        }
    }
}
