// Stand-in for TextMesh Pro, not the real thing: a label's text and colour, kept for the host to
// read.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}
