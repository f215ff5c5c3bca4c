/*
 * Declares the tesselator's combine callback, which receives a new vertex position plus
 * neighbouring vertex data and weights, and returns the data for the new vertex.
 */
namespace LibTessDotNet
{
    public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);
}
