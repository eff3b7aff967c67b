// Plain stand-in for TextMesh Pro, not the package: a text component that keeps what it is given.
namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
