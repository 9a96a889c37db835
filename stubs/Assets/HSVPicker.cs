// Stand-in for the HSV colour picker asset: the colour it shows and onValueChanged. AssignColor's
// second argument true shows the colour without raising onValueChanged.
using UnityEngine;
using UnityEngine.Events;

public class HSVPicker : MonoBehaviour, IShown
{
    public Color CurrentColor = Color.white;
    public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();

    public void AssignColor(Color color, bool silent)
    {
        CurrentColor = color;
        if (!silent) onValueChanged.Invoke(color);
    }

    public string Shown { get { return "picker " + CurrentColor; } }
}
