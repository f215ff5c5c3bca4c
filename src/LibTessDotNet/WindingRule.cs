/*
 * Selects which winding numbers count as inside when overlapping contours are filled.
 */
namespace LibTessDotNet
{
    public enum WindingRule
    {
        EvenOdd,

        NonZero,

        Positive,

        Negative,

        AbsGeqTwo
    }
}
