using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// The player's balance, kept in PlayerPrefs.
/// </summary>
public class GameMoneyManager : MonoBehaviour
{
	const string PP_TOTAL_MONEY = "pp_total_money";

	/// <summary>
	/// Raised with the price each time a purchase takes money.
	/// </summary>
	public static event Action<long> moneySpent = delegate {};

	public long getTotalMoney ()
	{
		long total;
		return long.TryParse (PlayerPrefs.GetString (PP_TOTAL_MONEY), NumberStyles.Integer, CultureInfo.InvariantCulture, out total) ? total : 0;
	}

	/// <summary>
	/// What addMoney will add for this quantity.
	/// </summary>
	public long howToAdd (long quantity)
	{
		return quantity;
	}

	public void addMoney (long quantity)
	{
		setTotalMoney (getTotalMoney () + howToAdd (quantity));
	}

	public bool hasEnoughMoney (long price)
	{
		return getTotalMoney () >= price;
	}

	/// <summary>
	/// Takes the price when the balance covers it; otherwise takes nothing and answers false.
	/// </summary>
	public bool purchaseWithMoney (long price)
	{
		if (!hasEnoughMoney (price)) {
			return false;
		}
		setTotalMoney (getTotalMoney () - price);
		moneySpent (price);
		return true;
	}

	void setTotalMoney (long total)
	{
		PlayerPrefs.SetString (PP_TOTAL_MONEY, total.ToString (CultureInfo.InvariantCulture));
	}
}
