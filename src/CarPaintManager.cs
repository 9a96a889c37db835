/*
 * Keeps colorToSave, the colour waiting to be bought. Picker moves and catalog picks preview it on
 * the chassis, the restore calls reset it, and purchaseCarPaint applies it and saves it in
 * PlayerPrefs under a key built from the selected car's name. The chassis is looked up lazily from
 * the selected car.
 */
using UnityEngine;
using System.Globalization;
using System.Linq;

/// <summary>
/// The paint of the selected car's body: the colour chosen in the paint window and the one saved
/// per car in PlayerPrefs.
/// </summary>
public class CarPaintManager : MonoBehaviour
{
	const string PP_CAR_PAINT = "pp_car_paint_";

	[SerializeField]
	UICarPaintManager uiCarPaintManager;
	PaintableObject paintableObjSelected;
	Color colorToSave;

	public UICarPaintManager UiCarPaintManager {
		get {
			return uiCarPaintManager;
		}
	}

	public PaintableObject PaintableObjSelected {
		get {
			// While the chassis is null, every read looks it up again, including after the setter
			// clears it.
			if (paintableObjSelected == null) {
				selectCurrentCar ();
			}
			return paintableObjSelected;
		}
		set {
			paintableObjSelected = value;
		}
	}

	void Start ()
	{
		// The paint window's picker previews on the body as it moves.
		HSVPicker picker = uiCarPaintManager.Picker;
		if (picker) {
			picker.onValueChanged.AddListener (previewColorAndSelectFromButtonCatalogColor);
		}
	}

	public void selectCurrentCar ()
	{
		SelectedPlayerOrder car = Singleton<CurrentPlayerSelector>.Instance.Selected;
		// Inactive children are searched too; if no part is CAR_CHASIS, this leaves null.
		paintableObjSelected = car.GetComponentsInChildren<PaintableObject> (true).FirstOrDefault (p => p.Type == PaintableObjectType.CAR_CHASIS);
	}

	string saveKey ()
	{
		return PP_CAR_PAINT + Singleton<CurrentPlayerSelector>.Instance.Selected.name;
	}

	Color savedColor ()
	{
		string saved = PlayerPrefs.GetString (saveKey ());
		string[] c = saved.Split (';');
		// A value that does not have exactly four parts, such as one never saved, falls back to
		// the factory colour.
		if (c.Length != 4) {
			return PaintableObjSelected.FactoryColor;
		}
		float[] v = c.Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
		return new Color (v [0], v [1], v [2], v [3]);
	}

	/// <summary>
	/// The picker shows the saved colour without raising its event.
	/// </summary>
	public void assignInitialColor ()
	{
		colorToSave = savedColor ();
		HSVPicker picker = uiCarPaintManager.Picker;
		if (picker) {
			picker.AssignColor (colorToSave, true);
		}
	}

	public void previewColorAndSelectFromButtonCatalogColor (Color color)
	{
		PaintableObjSelected.Color = color;
		colorToSave = color;
	}

	public void selectCarPaintColorToSave ()
	{
		colorToSave = uiCarPaintManager.Picker.CurrentColor;
	}

	public void restoreToSavedColor ()
	{
		colorToSave = savedColor ();
		PaintableObjSelected.Color = colorToSave;
	}

	public void restoreToFactoryColor ()
	{
		colorToSave = PaintableObjSelected.FactoryColor;
		PaintableObjSelected.Color = colorToSave;
	}

	public void purchaseCarPaint ()
	{
		PaintableObjSelected.Color = colorToSave;
		// The colour is saved as r;g;b;a with round-trip formatting, for example 1;0.5;0;1, so
		// savedColor reads back the same floats.
		string color = string.Join (";", new[] { colorToSave.r, colorToSave.g, colorToSave.b, colorToSave.a }.Select (f => f.ToString ("R", CultureInfo.InvariantCulture)));
		PlayerPrefs.SetString (saveKey (), color);
	}
}
