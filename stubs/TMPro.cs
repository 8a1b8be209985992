// Stand-in for TextMesh Pro, the Unity engine's text package: only the text that the scripts set.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
