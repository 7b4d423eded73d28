// Stand-in for the game engine: the orthographic camera and the screen size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Half the screen's height in world units.</summary>
        public float orthographicSize = 5f;

        /// <summary>The camera on the first active object tagged MainCamera, in scene order.</summary>
        public static Camera main
        {
            get
            {
                Camera found = null;
                int count = 0;
                foreach (Camera c in Engine.cameras)
                    if (!c.destroyed && c.go.tag == "MainCamera" && c.go.activeInHierarchy)
                    {
                        found ??= c;
                        count++;
                    }
                if (count <= 1) return found;
                foreach (GameObject go in Engine.SceneOrder(activeOnly: true))
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera cam) return cam;
                return found;
            }
        }

        /// <summary>The screen centre maps to the camera's x, y; half the screen height to orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 cam = transform.position;
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            return new Vector3(cam.x + (p.x - Screen.width / 2f) * unitsPerPixel,
                               cam.y + (p.y - Screen.height / 2f) * unitsPerPixel,
                               cam.z + p.z);
        }
    }

    public static class Screen
    {
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
    }
}
