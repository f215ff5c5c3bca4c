namespace LibTessDotNet
{
    /// <summary>
    /// Defines the output of the tesselator
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Polygons is 0, the default output kind.
        /// </summary>
        Polygons = 0,

        ConnectedPolygons = 1,

        BoundaryContours = 2
    }
}
