using UnityEngine;

namespace Torvotor.RedHands.Utils
{
    public static class PlatformUtils
    {
        public static bool IsEditor()
        {
            return Application.isEditor;
        }
    }
}
