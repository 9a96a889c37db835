using UnityEngine;

public class PurchasableItem : MonoBehaviour
{
	[SerializeField]
	string code;
	[SerializeField]
	float price;
	[SerializeField]
	bool hasPurchase;

	public string Code {
		get {
			return code;
		}
		set {
			code = value;
		}
	}

	public float Price {
		get {
			return price;
		}
		set {
			price = value;
		}
	}

	public bool HasPurchase {
		get {
			return hasPurchase;
		}
		set {
			hasPurchase = value;
		}
	}

	/// <summary>
	/// The item is bought: it is marked purchased and the purchase hook runs.
	/// </summary>
	public void buy ()
	{
		hasPurchase = true;
		purchase ();
	}

	protected virtual void purchase ()
	{
	}
}
