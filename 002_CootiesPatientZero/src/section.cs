/*
 * Groups plain field holders for screens, shot sequences, zooming and movement, message boxes,
 * color cycling, a timed minigame and a ten-row highscore table, along with the game-state enum
 * and a static MyMath helper. MyMath shares one Random across all its random methods. It also
 * converts between angles and heading vectors, wraps angles and turns a heading toward a target.
 * The holders set their values only in field initializers or constructors.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Cooties_Patient_Zero
{
    class section
    {
        public bool Just_Got_Cooties;
        public float Fade_Max = 30;
        public float Fade_New;
        public float Fade_Old;
        public int Number = 1;
        public int Counter;
        public int Wait_To_Play;
        public int Frame;
        public int Interval;
        public Vector2 Position;
        public Vector2 Old_Position;
        public Vector2 Direction;
        public Texture2D Old_Screen;
        public section()
        {

        }
    }
    static class MyMath
    {
        /// <summary>
        /// Measures the angle clockwise from straight up, where up is negative Y as on screen. So
        /// (1,0) gives Pi/2 and (0,-1) gives 0, and GetVector undoes this conversion.
        /// </summary>
        public static float GetAngle(Vector2 Vector)
        {
            return (float)Math.Atan2(Vector.X, -Vector.Y);
        }
        public static Vector2 GetVector(float Angle)
        {
            return new Vector2((float)Math.Sin(Angle), -(float)Math.Cos(Angle));
        }
        public static Vector2 PointTo(Vector2 Source, Vector2 Target)
        {
            Target -= Source;
            Target.Normalize();
            return Target;
        }
        static Random randomize = new Random();

        /// <summary>
        /// Both bounds are inclusive because Random.Next excludes its upper bound, so
        /// GetRandomInteger(1, 6) can return 6.
        /// </summary>
        public static int GetRandomInteger(int Min, int Max)
        {
            return randomize.Next(Min, Max + 1);
        }
        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }
        /// <summary>
        /// Picks a random point between a and b instead of interpolating by a given amount.
        /// </summary>
        public static float Lerp(float a, float b)
        {
            return MathHelper.Lerp(a, b, (float)randomize.NextDouble());
        }
        /// <summary>
        /// Expects angles within one turn of the 0 to 360 range: -30 becomes 330 and 370 becomes
        /// 10.
        /// </summary>
        public static float WrapAngle360(float angle)
        {
            if (angle < 0) angle += 360;
            if (angle >= 360) angle -= 360;
            return angle;
        }
        /// <summary>
        /// Rotates by at most turnSpeed radians toward the target, going the shorter way round.
        /// Starting at 0 and aiming at 3 radians with a speed of 0.5 gives 0.5. The result is
        /// wrapped to -Pi through Pi.
        /// </summary>
        public static float Turn(float currentAngle, float desiredAngle, float turnSpeed)
        {
            float deltaAngle = MathHelper.WrapAngle(desiredAngle - currentAngle);
            deltaAngle = MathHelper.Clamp(deltaAngle, -turnSpeed, turnSpeed);

            return MathHelper.WrapAngle(currentAngle + deltaAngle);
        }
        public static Color Color_Pastel()
        {
            // Each channel is drawn from 128 to 255, which keeps the colors light; Color_All draws
            // each channel from 0 to 255.
            return new Color((byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256));
        }
        public static Color Color_All()
        {
            return new Color((byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256));
        }
        /// <summary>
        /// Wraps the difference into 0 to 2Pi, then shifts anything at or above Pi down by 2Pi,
        /// giving a signed result from -Pi up to but not including Pi. Going from 0.1 to 6.2 gives
        /// about -0.18.
        /// </summary>
        public static float ShortestAngleBetween(float firstPhi, float secondPhi)
        {
            float difference = secondPhi - firstPhi;
            float wrap = Wrap(difference, 0f, MathHelper.TwoPi);
            if (wrap >= MathHelper.Pi)
                wrap = wrap - MathHelper.TwoPi;
            return wrap;
        }
        /// <summary>
        /// Shifts value by whole multiples of the range until it lies in [lower, upper); Wrap(7, 0,
        /// 2Pi) gives about 0.72.
        /// </summary>
        public static float Wrap(float value, float lower, float upper)
        {
            float range = upper - lower;
            float into = (float)Math.Floor((value - lower) / range);
            return value - into * range;
        }
    }
    class shot
    {
        public bool Get_Shot;
        public int Got_It_Wait;
        public int Timeout;
        public string Sequence = "";
        public string Last = "";
        public string Combo = "";
        public shot()
        {

        }
    }
    class mirovia
    {
        public bool Is_Zoomed;
        public int Duration_Max = 50;
        public int Speed_Dpad = 5;
        public int Speed_LS = 10;
        public int Move_Speed;
        public int Image;
        public int Move_Duration;
        public int Move_Amount;
        public float Zoom_Timer_Max = 20;
        public float Zoom_Timer;
        public float Scale;
        public float Width;
        public mirovia()
        {

        }
    }
    class error
    {
        public Microsoft.Xna.Framework.PlayerIndex Player;
        public bool Requested;
        public bool Show;
        public bool No_Load;
        public System.IAsyncResult Result;
        public string Title;
        public string Text;
        public List<string> Buttons;
        public Microsoft.Xna.Framework.GamerServices.MessageBoxIcon Alert;
        public error()
        {

        }
    }
    class rainbow
    {
        public float Timer_Max = 600;
        public float Timer;
        public Color Color_A;
        public Color Color_B;
        public Color Color_C;

        public rainbow()
        {
            Color_A = MyMath.Color_Pastel();
            Color_B = MyMath.Color_Pastel();
            // Timer is still 0 here, so the blend is exactly Color_A, and then every channel,
            // alpha included, is halved.
            Color_C = Color.Lerp(Color_A, Color_B, Timer / Timer_Max) * .5f;
        }
    }
    class minigame
    {
        public bool Active;
        public bool Big;
        public int Toggle;
        public float Target;
        public float Time;
        public float Time_Max = 600;
        public float Y = 500;
        public float Fade;
        public float Fade_Max = 30;

        public minigame()
        {
            Active = false;
        }
        /// <summary>
        /// Field initializers run before this body, so a new round starts active with the full 600
        /// of Time.
        /// </summary>
        public minigame(float target)
        {
            Target = target;
            Active = true;
            Time = Time_Max;
        }
    }
    enum state
    {
        Load,
        Title,
        Play,
        MIROVIA,
        Splash,
        Highscores,
        Awards,
        Help
    }
    class highscore
    {
        public bool Active;
        public bool New;
        public bool Entered;
        public System.IAsyncResult Keyboard_Result;
        /// <summary>
        /// Display, Scale and Score are each sized for ten rows.
        /// </summary>
        public string[] Display = new string[10];
        public float[] Scale = new float[10];
        public score[] Score = new score[10];
        public highscore(bool active)
        {
            Active = active;
        }
    }
}
