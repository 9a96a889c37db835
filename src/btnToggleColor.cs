/*
 * Button that flips its own active state and tint, then updates linked buttons: cleared when
 * toggleMe is set, otherwise given the opposite state. With openLastWin, turning off re-presses
 * the last linked button that was active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class btnToggleColor : UIBaseButton 
{
	[SerializeField] private Color activeColor = Color.yellow;
	[SerializeField] private Color inactiveColor = Color.white;
	[SerializeField] private bool active = false;
	[SerializeField] private List<btnToggleColor> btnThatChange = new List<btnToggleColor>();
	[SerializeField] private bool toggleMe = false;
	[SerializeField] private bool openLastWin = false;

	private btnToggleColor lastBtn = null;

	public bool Active {
		get { return active; }
		set { active = value; changeColor(); }
	}

	protected override void doPress ()
	{
		base.doPress ();
		active = !active;
		changeColor ();
		if (btnThatChange != null) {
			foreach(btnToggleColor btn in btnThatChange) {
				// lastBtn is recorded before the linked button's state is overwritten below.
				if(openLastWin && btn.Active)
				{
					lastBtn = btn;
				}
				if (toggleMe) {
					btn.Active = false;
				} else {
					btn.Active = !active;
				}
			}
		}

		if (!Active && openLastWin && lastBtn != null) {
			lastBtn.press ();
		}
	}

	private void changeColor() {		
		ColorBlock c = button.colors;
		Color dest = new Color ();
		if(!active) {
			dest = inactiveColor;
		} else {
			dest = activeColor;
		}
		// Normal, highlighted and pressed colours all get the same tint, so the button keeps one
		// colour in every state.
		c.normalColor = dest;
		c.highlightedColor = dest;
		c.pressedColor = dest;

		button.colors = c;
	}
	
}
