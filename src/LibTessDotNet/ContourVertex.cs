/*
 * Pairs a contour point's position with arbitrary per-vertex data of any type.
 */
namespace LibTessDotNet
{
    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }
}
