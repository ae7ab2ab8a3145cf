using UnityEngine;

namespace Effect
{
    /// <summary>
    /// Shakes the camera it is added to. The camera manager only adds it; nothing shakes here.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
    }
}
