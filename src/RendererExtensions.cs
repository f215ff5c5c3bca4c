using UnityEngine;

public static class RendererExtensions {
    /// <summary>
    /// Determines if this renderer is visible to the specified camera.
    /// </summary>
    /// <returns><c>true</c> if this renderer is visible from the specified camera; otherwise, <c>false</c>.</returns>
    /// <param name="renderer">Renderer.</param>
    /// <param name="camera">Camera.</param>
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera) {
        // Frustum planes are rebuilt on every call; the test uses the renderer's world-space
        // bounding box, so it can report true while the object is hidden behind others.
        return GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), renderer.bounds);
    }
}
