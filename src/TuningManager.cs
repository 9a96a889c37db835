using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The selected car's tuning parts: what is previewed, applied, paid for and saved. Each part
/// object shows its mesh under child 0.
/// </summary>
public class TuningManager : MonoBehaviour
{
	const string PP_TUNING_PARTS = "pp_tuning_parts_";

	public static event Action tuningPartsHasModified = delegate {};

	[SerializeField]
	UITuningManager uiManager;
	[SerializeField]
	List<TuningPartType> disabledTypes = new List<TuningPartType> ();
	TuningPart currentPart;

	public UITuningManager UiManager {
		get {
			return uiManager;
		}
	}

	public List<TuningPartType> DisabledTypes {
		get {
			return disabledTypes;
		}
	}

	public TuningPart CurrentPart {
		get {
			return currentPart;
		}
		set {
			currentPart = value;
		}
	}

	/// <summary>
	/// The tuning parts on the selected car.
	/// </summary>
	public TuningPart[] TuningParts {
		get {
			SelectedPlayerOrder car = Singleton<CurrentPlayerSelector>.Instance.Selected;
			return car ? car.GetComponentsInChildren<TuningPart> (true) : new TuningPart[0];
		}
	}

	/// <summary>
	/// The applied parts not yet purchased are bought; the tuning pay calls it once the total is taken.
	/// </summary>
	public void buyUnpaidParts ()
	{
		foreach (TuningPart part in unpaidParts ()) {
			part.buy ();
		}
	}

	List<TuningPart> unpaidParts ()
	{
		return TuningParts.Where (p => p.IsApply && !p.HasPurchase && p.Price > 0).ToList ();
	}

	string saveKey ()
	{
		return PP_TUNING_PARTS + Singleton<CurrentPlayerSelector>.Instance.Selected.name;
	}

	TuningPart[] savedParts ()
	{
		return TuningPart.Array (JsonUtil.FromJsonArray (PlayerPrefs.GetString (saveKey ())));
	}

	public TuningPart obtainPartInfo (string code)
	{
		return TuningParts.FirstOrDefault (p => p.Code == code);
	}

	public TuningPart getApplyPart (TuningPartType type)
	{
		return TuningParts.FirstOrDefault (p => p.Type == type && p.IsApply);
	}

	/// <summary>
	/// The saved state goes onto the car's parts, previews are dropped and the thumbs rebuilt.
	/// With nothing saved yet, the parts as they stand are saved first.
	/// </summary>
	public void initialize ()
	{
		if (savedParts ().Length == 0) {
			saveAllParts (true, false);
		}
		foreach (TuningPart saved in savedParts ()) {
			TuningPart part = obtainPartInfo (saved.Code);
			if (part) {
				part.IsApply = saved.IsApply;
				part.HasPurchase = saved.HasPurchase;
				part.Color = saved.Color;
			}
		}
		foreach (TuningPart part in TuningParts) {
			part.Active = part.IsApply;
			showPart (part, part.IsApply);
		}
		uiManager.initialize ();
	}

	void showPart (TuningPart part, bool show)
	{
		if (part.transform.childCount > 0) {
			part.transform.GetChild (0).gameObject.SetActive (show);
		}
	}

	public void showParts (bool show)
	{
		foreach (TuningPart part in TuningParts) {
			showPart (part, show && part.Active);
		}
	}

	/// <summary>
	/// The car's part with that code becomes the current one and the one shown of its type.
	/// </summary>
	public void previewPart (TuningPart part)
	{
		TuningPart carPart = obtainPartInfo (part.Code);
		currentPart = carPart;
		foreach (TuningPart p in TuningParts.Where (p => p.Type == carPart.Type)) {
			p.Active = p == carPart;
			showPart (p, p.Active);
		}
		tuningPartsHasModified ();
	}

	public void applyCurrentPart ()
	{
		applyPart (currentPart);
	}

	public void applyPart (TuningPart part)
	{
		TuningPart carPart = obtainPartInfo (part.Code);
		foreach (TuningPart p in TuningParts.Where (p => p.Type == carPart.Type)) {
			p.IsApply = p == carPart;
		}
		tuningPartsHasModified ();
	}

	/// <summary>
	/// True when the applied parts differ from the saved ones.
	/// </summary>
	public bool hasPurchased ()
	{
		TuningPart[] saved = savedParts ();
		return TuningParts.Any (p => {
			TuningPart s = saved.FirstOrDefault (x => x.Code == p.Code);
			return s != null ? s.IsApply != p.IsApply : p.IsApply && !p.HasPurchase;
		});
	}

	public float totalToPay ()
	{
		return unpaidParts ().Sum (p => p.Price);
	}

	/// <summary>
	/// Saves every part's state; an applied part not paid for is saved as not applied, its type
	/// keeping its saved part. With onlyFree those parts go back to their type's saved part first.
	/// Free applied parts count as purchased.
	/// </summary>
	public void saveAllParts (bool first, bool onlyFree)
	{
		TuningPart[] saved = savedParts ();
		List<TuningPart> unpaid = unpaidParts ();
		foreach (TuningPart part in TuningParts.Where (p => p.IsApply && p.Price == 0)) {
			part.HasPurchase = true;
		}
		List<JsonUtil> records = new List<JsonUtil> ();
		foreach (TuningPart part in TuningParts) {
			JsonUtil record = part;
			TuningPart savedPart = saved.FirstOrDefault (s => s.Code == part.Code);
			if (unpaid.Any (u => u.Type == part.Type)) {
				bool keep = savedPart != null ? savedPart.IsApply : part.Price == 0 && !unpaid.Contains (part);
				record ["isApply"] = keep;
				record ["active"] = keep;
				if (onlyFree) {
					part.IsApply = keep;
				}
			}
			records.Add (record);
		}
		PlayerPrefs.SetString (saveKey (), JsonUtil.ToJsonArray (records.ToArray ()));
		if (onlyFree) {
			initialize ();
		}
	}

	public void showSelectionScrollByType (TuningPartType type)
	{
		uiManager.showSelectionScrollByType (type);
	}
}
