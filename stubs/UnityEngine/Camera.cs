// Stand-in for the Unity engine (Camera, Screen): an orthographic camera over a fixed screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 440;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>Orthographic: the screen's centre is the camera's position, its height 2 * orthographicSize units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = 2 * orthographicSize / Screen.height;
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }
}
