// Stand-in for Standard Assets' CrossPlatformInput, not its code: axes that the host holds and
// buttons that it presses for one frame.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        // Down in the next frame only.
        public static void SetButtonDown(string name) => buttonsDown.Add(name);

        internal static void EndFrame() => buttonsDown.Clear();

        internal static void Reset()
        {
            axes.Clear();
            buttonsDown.Clear();
        }
    }
}
