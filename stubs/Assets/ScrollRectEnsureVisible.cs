// Stand-in for the UI extensions' ScrollRectEnsureVisible: centres an item of the scroll content
// in the mask by moving the content.
using UnityEngine;

public class ScrollRectEnsureVisible : MonoBehaviour
{
    public RectTransform _MaskTransform;
    public float _AnimTime;

    public void Awake() { }

    public void CenterOnItem(RectTransform target)
    {
        Transform content = target.parent;
        if (_MaskTransform == null || content == null) return;
        content.position += _MaskTransform.position - target.position;
    }
}
