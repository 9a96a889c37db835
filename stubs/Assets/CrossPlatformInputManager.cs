// Stand-in for the standard assets' CrossPlatformInputManager: named virtual axes that the host
// and the game set and read.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static float GetAxisRaw(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
    }
}

// The standard assets' utility namespace, imported by a script that uses nothing from it.
namespace UnityStandardAssets.Utility { }

// The tweening library's namespace, imported by scripts that use nothing from it.
namespace DG.Tweening { }
