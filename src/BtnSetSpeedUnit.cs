/*
 * Pressing saves this button's speed unit as an integer in PlayerPrefs, then passes the button to
 * the settings window; select toggles its highlight image.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSetSpeedUnit : UIBaseButton
{
    [SerializeField]
    private SettingsWin win;
    [SerializeField]
    private Image selected;
    [SerializeField]
    private SpeedUnit unit;

    public SpeedUnit Unit { get { return unit; } }

    protected override void doPress()
    {
        base.doPress();
        PlayerPrefs.SetInt(CDSettings.PP_SELECTED_SPEED_UNIT, (int)unit);
        win.setSpeedUnitButton(this);
    }

    public void select(bool sel = true)
    {
        // Keeps the image's RGB and sets only alpha to 1 or 0, hiding the highlight without
        // disabling it.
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
