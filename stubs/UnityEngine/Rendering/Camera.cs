// Stand-in for UnityEngine.Camera: an orthographic 2D camera. Nothing is rendered; it maps points
// between the world, its viewport (0..1 across its view) and the screen (Screen size in pixels,
// its rect the part of the screen it covers), from its position and orthographicSize. Camera.main
// is the first active camera tagged "MainCamera", else the first active camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] private TransparencySortMode m_TransparencySortMode;

        public static Camera main
        {
            get
            {
                Camera firstActive = null;
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (!cam.isActiveAndEnabled)
                    {
                        continue;
                    }
                    if (cam.tag == "MainCamera")
                    {
                        return cam;
                    }
                    if (firstActive == null)
                    {
                        firstActive = cam;
                    }
                }
                return firstActive;
            }
        }

        // The part of the screen the camera draws to, in screen fractions.
        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        // Width over height of the screen, as Unity computes it by default.
        public float aspect
        {
            get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        public TransparencySortMode transparencySortMode
        {
            get { return m_TransparencySortMode; }
            set { m_TransparencySortMode = value; }
        }

        // x and y in 0..1 across the view, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = m_OrthographicSize;
            float halfWidth = m_OrthographicSize * aspect;
            return new Vector3(
                (position.x - eye.x) / (2f * halfWidth) + 0.5f,
                (position.y - eye.y) / (2f * halfHeight) + 0.5f,
                position.z - eye.z);
        }

        // A point in screen pixels (z the distance in front of the camera) to the world.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float viewportX = (position.x / Screen.width - m_Rect.x) / m_Rect.width;
            float viewportY = (position.y / Screen.height - m_Rect.y) / m_Rect.height;
            float halfHeight = m_OrthographicSize;
            float halfWidth = m_OrthographicSize * aspect;
            return new Vector3(
                eye.x + (viewportX - 0.5f) * 2f * halfWidth,
                eye.y + (viewportY - 0.5f) * 2f * halfHeight,
                eye.z + position.z);
        }
    }
}
