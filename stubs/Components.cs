// Stand-in for Unity's engine API (UnityEngine), not Unity's code: the camera, animator and
// particles, which here only keep the state that the host can show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // An orthographic camera, one unit to one pixel.
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public class Animator : Component
    {
        // For the host to show.
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}
