/*
 * Chooses whether contours keep their winding or are forced clockwise or counter-clockwise.
 */
namespace LibTessDotNet
{
    public enum ContourOrientation
    {
        Original = 0,
        Clockwise = 1,
        CounterClockwise = 2
    }
}
