/*
 * Binds a UI Slider to the selected player's Nitro: it shows the fraction of nitro left and lets
 * the slider be used only above the activation speed.
 */
using UnityEngine;
using UnityEngine.UI;
public class NitroSlider : MonoBehaviour
{
	#region Fields
	Nitro playerNitro;
	Slider slider;
	#endregion

	#region Mono
	public void Awake ()
	{	
		if (GetComponent<Slider> ()) {
			slider = GetComponent<Slider> ();
		}
	}

	public void Update ()
	{
		// This is retried every frame until the selected player has a Nitro, and once found it is
		// kept even if the selection changes.
		initNitro ();
		showNitroLevel ();
		if (slider && playerNitro) {
			slider.interactable = playerNitro.getCanEnableSlider ();
		}
	}
	#endregion

	#region Methods
	void showNitroLevel ()
	{
		if (slider && playerNitro) {
			slider.value = playerNitro.NitroLeft / playerNitro.NitroLevel;
		}
	}

	void initNitro ()
	{
		SelectedPlayerOrder go = Singleton<CurrentPlayerSelector>.Instance.Selected;
		if (playerNitro == null && go != null && go.transform.GetComponent<Nitro> ()) {
			playerNitro = go.transform.GetComponent<Nitro> ();
		} 
	}

	public void activateNitro ()
	{
		if (playerNitro) {
			playerNitro.activateNitro ();
		}
	}
	#endregion
}
