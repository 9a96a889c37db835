/*
 * Money pickup whose quantity comes from the inspector or init; catchBill plays a sound, shows the
 * reward, credits the money, then hands itself to BillsSpawner.
 */
using UnityEngine;

public class Bill : MonoBehaviour {
	[SerializeField]
	string id;

	[SerializeField]
	int quantity;

	[SerializeField]
	bool destroyWhenCatch = true;


	public int Quantity{get{return quantity;}}

	public string Id{get{return id;}}

	public void init(int pQuantity){
		quantity = pQuantity;
	}

	public void catchBill(){
		Singleton<BaseSoundManager>.Instance.play("bsi_000111");
		// Read before addMoney so the reward display receives the total from before this bill.
		long oldMoney = Singleton<GameMoneyManager>.Instance.getTotalMoney ();
		((GameUIManager)Singleton<UIController>.Instance.Manager).showTotalRewardMoney(oldMoney, Singleton<GameMoneyManager>.Instance.howToAdd(quantity));
		Singleton<GameMoneyManager>.Instance.addMoney (quantity);
		Singleton<BillsSpawner>.Instance.catchBill (this, destroyWhenCatch);
	}
}
