using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The city's HUD: the money text and the bill caught popup.
/// </summary>
public class GameUIManager : UIBaseManager
{
	[SerializeField]
	Text moneyText;
	[SerializeField]
	UIBaseWindow billCaughtPopup;
	[SerializeField]
	Text billCaughtText;
	[SerializeField]
	float countTime = 0.5f;

	void Start ()
	{
		showTotalMoney (0);
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		GameMoneyManager.moneySpent += showTotalMoney;
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
		GameMoneyManager.moneySpent -= showTotalMoney;
	}

	/// <summary>
	/// The money text shows the balance, also after each purchase.
	/// </summary>
	void showTotalMoney (long spent)
	{
		if (moneyText) {
			moneyText.text = Singleton<GameMoneyManager>.Instance.getTotalMoney ().ToString ();
		}
	}

	/// <summary>
	/// The money text counts from the old balance up to the new one.
	/// </summary>
	public void showTotalRewardMoney (long oldMoney, long added)
	{
		StopAllCoroutines ();
		StartCoroutine (countMoney (oldMoney, added));
	}

	IEnumerator countMoney (long oldMoney, long added)
	{
		for (float t = 0; t < countTime; t += Time.deltaTime) {
			moneyText.text = (oldMoney + (long)(added * t / countTime)).ToString ();
			yield return null;
		}
		moneyText.text = (oldMoney + added).ToString ();
	}

	public void showBillCaught (int quantity)
	{
		if (billCaughtText) {
			billCaughtText.text = quantity.ToString ();
		}
		open (billCaughtPopup);
	}
}
