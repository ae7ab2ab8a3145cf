// Stand-in for the Unity engine: the Camera and Animation components.

namespace UnityEngine
{
    /// Orthographic; with orthographicSize = Screen.height / 2 one world unit is one screen pixel.
    public class Camera : Behaviour
    {
        private static Camera s_main;
        private float m_orthographicSize = Screen.height / 2f;

        /// Created on first use: "Main Camera" (a scene root) at (0, 0, -10).
        public static Camera main
        {
            get
            {
                if (!s_main)
                {
                    GameObject go = new GameObject("Main Camera");
                    go.transform.localPosition = new Vector3(0f, 0f, -10f);
                    s_main = go.AddComponent<Camera>();
                }
                return s_main;
            }
        }

        public float orthographicSize
        {
            get { return m_orthographicSize; }
            set { m_orthographicSize = value; }
        }

        /// The screen centre maps to the camera's x, y; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2f * m_orthographicSize / Screen.height;
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (p.x - Screen.width / 2f) * k, cam.y + (p.y - Screen.height / 2f) * k, cam.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            float k = 2f * m_orthographicSize / Screen.height;
            Vector3 cam = transform.position;
            return new Vector3((w.x - cam.x) / k + Screen.width / 2f, (w.y - cam.y) / k + Screen.height / 2f, w.z - cam.z);
        }
    }

    /// Animations are art: Play only records the clip.
    public class Animation : Behaviour
    {
        public string LastPlayed { get; private set; }

        public bool Play(string clip)
        {
            LastPlayed = clip;
            return true;
        }
    }
}
