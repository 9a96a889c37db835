/*
 * A purchasable tuning part that holds a preview flag, an applied flag, a type and a colour, tints
 * its child mesh when Color is set, and converts to and from JsonUtil for saving. Buying it passes
 * the part to the TuningManager singleton through applyPart. Colour changes repaint only once
 * Awake has found a renderer; otherwise only the field changes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TuningPart : PurchasableItem {

	[SerializeField]
	private Sprite thumb;
	[SerializeField]
	private bool preview;
	[SerializeField]
	private bool isApply;
	[SerializeField]
	private TuningPartType type;
	[SerializeField]
	private Color color = Color.white;
	private MeshRenderer renderer;
	private Color originalColor = Color.white;

	public Color Color {
		get {
			return this.color;
		}
		set {
			this.color = value;
			this.changePartColor (value);
		}
	}

	public bool Active {
		get {
			return preview;
		}
		set{
			this.preview = value;
		}
	}

	public TuningPartType Type {
		get {
			return type;
		}
		set{
			this.type = value;
		}
	}

	public bool IsApply {
		get { return this.isApply; }
		set{ this.isApply = value;}
	}


	public Sprite Thumb {
		get {
			return this.thumb;
		}
		set{
			this.thumb = value;
		}
	}

	public Color OriginalColor {
		get {
			return this.originalColor;
		}
		set{
			this.originalColor = value;
		}
	}

	protected override void purchase ()
	{
		Singleton<TuningManager>.Instance.applyPart (this);
	}


	void Awake(){
		// Keeps the first MeshRenderer on this object or its children; if there is none, renderer
		// stays null and changePartColor does nothing.
		if(GetComponentInChildren<MeshRenderer>()){
			this.renderer = GetComponentInChildren<MeshRenderer>();
		}
	}

	void changePartColor(Color c){
		if (this.renderer) {
			// Reading material gives this renderer its own material instance, so the tint does not
			// reach other objects that share the material.
			this.renderer.material.color = c;
		}
	}

	/// <summary>
	/// 파츠 배열 변환
	/// </summary>
	/// <param name="array">Array.</param>
	public static TuningPart[] Array( JsonUtil[] array ){
		List<TuningPart> parts = new List<TuningPart>();
		for (int i = 0; i < array.Length; i++) {
			// Each element goes through the explicit operator below.
			parts.Add((TuningPart)array[i]);		
		}
		return parts.ToArray();
	}

    /// <summary>
    /// implicit type convert -> jsonUtil 
    /// </summary>
    /// <param name="tp">Tp.</param>
    public static implicit operator JsonUtil(TuningPart tp) {
		JsonUtil json = new JsonUtil();
		if (json != null) {
			json ["active"] = tp.Active;
			json ["isApply"] = tp.IsApply;
			json ["color"] = tp.Color;
			json ["originalColor"] = tp.OriginalColor;       
			json ["code"] = tp.Code;
			// The enum is stored as an int and restored with ToInt and a cast.
			json ["type"] = (int)tp.Type;
			json ["price"] = tp.Price;
			json ["hasPurchase"] = tp.HasPurchase;
		}
		return json;
	} 


	/// <summary>
	/// jsonUtil -> explicit type convert 
	/// </summary>
	/// <param name="value">Json util.</param>
	public static explicit operator TuningPart(JsonUtil value) {
		TuningPart part = new TuningPart();
		part.Active = value.ToBoolean ("active");
		part.isApply = value.ToBoolean ("isApply");		
		part.Color = (Color)value.ToJSON ("color");
		// An applied part gets back its saved colour; an unapplied one gets originalColor. For
		// example, an unapplied part saved as red with originalColor white loads as white.
		part.Color = part.isApply ? (Color)value.ToJSON ("color") : (Color)value.ToJSON ("originalColor");	
		part.Type = (TuningPartType)value.ToInt ("type");
		part.Code = value.ToString ("code");
		part.Price = value.ToFloat ("price");
		part.HasPurchase = value.ToBoolean ("hasPurchase");	
		return part;
	}
}
