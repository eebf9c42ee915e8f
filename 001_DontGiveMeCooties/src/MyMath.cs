/*
 * Static helpers for angles, randomness and colors, all sharing one Random instance. Angles from
 * GetAngle and GetVector are in radians, with 0 pointing up (negative Y) and increasing clockwise,
 * so the two functions invert each other.
 */
using System;
using Microsoft.Xna.Framework;

namespace Dont_Give_Me_Cooties
{
    static class MyMath
    {
        #region Private Data

        private static Random randomize = new Random();

        #endregion

        #region Public Methods

        public static float GetAngle(Vector2 Vector)
        {
            // Swapping the Atan2 arguments and negating Y sets the convention: (0,-1) gives 0 and
            // (1,0) gives π/2.
            return (float)Math.Atan2(Vector.X, -Vector.Y);
        }

        public static Vector2 GetVector(float Angle)
        {
            return new Vector2((float)Math.Sin(Angle), -(float)Math.Cos(Angle));
        }

        public static Vector2 PointTo(Vector2 Source, Vector2 Target)
        {
            // Target is a struct copy, so the caller's vector stays unchanged.
            Target -= Source;
            Target.Normalize();
            return Target;
        }

        public static int GetRandomInteger(int Min, int Max)
        {
            // The +1 makes Max inclusive: (1,6) calls Next(1,7) and yields 1 to 6.
            return randomize.Next(Min, Max + 1);
        }

        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }

        public static float Lerp(float a, float b)
        {
            // Returns a random value between a and b.
            return MathHelper.Lerp(a, b, (float)randomize.NextDouble());
        }

        public static float WrapAngle360(float angle)
        {
            // Works in degrees and adjusts only once: -30 gives 330 and 370 gives 10, but 730
            // gives 370.
            if (angle < 0) angle += 360;
            if (angle >= 360) angle -= 360;
            return angle;
        }

        public static float Turn(float currentAngle, float desiredAngle, float turnSpeed)
        {
            // Rotates toward the target along the shorter side by at most turnSpeed. With current
            // 0, desired 3π/2 and speed 0.1, the difference wraps to -π/2, is clamped to -0.1 and
            // gives -0.1.
            float difference = MathHelper.WrapAngle(desiredAngle - currentAngle);
            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);
            return MathHelper.WrapAngle(currentAngle + difference);
        }

        public static Color Color_Pastel()
        {
            // Next's upper bound is exclusive, so each channel is 128 to 255.
            return new Color((byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256));
        }

        public static Color Color_All()
        {
            return new Color((byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256));
        }

        public static float ShortestAngleBetween(float firstPhi, float secondPhi)
        {
            float difference = secondPhi - firstPhi;
            // Returns a signed difference in [-π, π): 0.1 to 6.2 gives 6.1, which becomes about
            // -0.18.
            float wrap = Wrap(difference, 0, MathHelper.TwoPi);

            if (wrap >= MathHelper.Pi)
                wrap -= MathHelper.TwoPi;

            return wrap;
        }

        public static float Wrap(float value, float lower, float upper)
        {
            float range = upper - lower;
            // Subtracts whole ranges so the value falls in [lower, upper): Wrap(7, 0, 2π) gives
            // about 0.72.
            float floor = (float)Math.Floor((value - lower) / range);
            return value - (floor * range);
        }

        #endregion
    }
}
