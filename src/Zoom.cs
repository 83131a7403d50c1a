/*
 * Computes the world-space edges of an orthographic camera's view.
 */
using UnityEngine;

public static class Zoom
{
    // Edges of an orthographic camera's view in world units.
    public class ViewSize
    {
        public float? left;
        public float? right;
        public float? top;
        public float? bottom;

        public ViewSize(Camera camera)
        {
            Vector3 center = camera.transform.position;
            float halfHeight = camera.orthographicSize;
            // Example: size 5 and aspect 1.6 at x 0, y 0 give left -8, right 8, top 5, bottom -5.
            float halfWidth = halfHeight * camera.aspect;
            left = center.x - halfWidth;
            right = center.x + halfWidth;
            top = center.y + halfHeight;
            bottom = center.y - halfHeight;
        }
    }
}
