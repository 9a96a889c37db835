// Stand-in for the Amplify Motion camera effect: the motion blur, a behaviour switched on and off.
using UnityEngine;

public class AmplifyMotionEffect : MonoBehaviour, IShown
{
    public string Shown { get { return enabled ? "motion blur on" : "motion blur off"; } }
}
