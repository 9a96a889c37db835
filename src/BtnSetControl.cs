/*
 * Pressing saves this button's control type as an integer in PlayerPrefs, then passes the button
 * to the settings window; select shows or hides its highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSetControl : UIBaseButton
{
    [SerializeField]
    private SettingsWin win;
    [SerializeField]
    private Image selected;
    [SerializeField]
    private ControlType control;

    public ControlType Control { get { return control; } }

    protected override void doPress()
    {
        base.doPress();
        // The enum's integer value is stored, so reordering ControlType members would change what
        // saved settings mean.
        PlayerPrefs.SetInt(CDSettings.PP_SELECTED_CONTROL, (int)control);
        win.setControl(this);
    }

    public void select(bool sel = true)
    {
        Color c = selected.color;
        if (sel)
        {
            selected.color = new Color(c.r, c.g, c.b, 1);
        }
        else
        {
            selected.color = new Color(c.r, c.g, c.b, 0);
        }
    }
}
