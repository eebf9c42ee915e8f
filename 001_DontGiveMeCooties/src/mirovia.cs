/*
 * Groups d-pad and left-stick speeds, a move duration cap and a zoom timer limit with the current
 * zoom, image, scale and width values.
 */
namespace Dont_Give_Me_Cooties
{
    class mirovia
    {
        public int Duration_Max = 50;
        public int Speed_Dpad = 5;
        public int Speed_LS = 10;
        public float Zoom_Timer_Max = 20f;

        public bool Is_Zoomed = false;
        public int Move_Speed;
        public int Image;
        public int Move_Duration;
        public int Move_Amount;
        public float Zoom_Timer;
        public float Scale;
        public float Width;
    }
}
