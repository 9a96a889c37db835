/*
 * A window version of the nitro display: it finds the selected player's Nitro and mirrors the
 * remaining fraction on a serialized slider, without changing whether the slider can be used.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroWin : UIBaseWindow
{
	[SerializeField]
    	Slider slider;
    Nitro playerNitro;

    /// <summary>
    /// The method is empty and has no base call, so UIBaseWindow's Awake does not run for this
    /// window.
    /// </summary>
    public override void Awake ()
    {
    }

    public override void Update ()
    {
        initNitro ();
        base.Update ();
        showNitroLevel ();
    }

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

	public void activateNitro(){
		if(playerNitro){
			playerNitro.activateNitro();
		}
	}

}
