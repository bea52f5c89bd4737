using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop screen of the scene's items: shows one item at a time, buys it, and leaves for the game
/// scene with an unlocked one.
/// </summary>
public abstract class ItemSelectController : MonoBehaviour
{
	public ItemInfo[] items;

	public Text lblMoney;
	public Text lblPurchaseMessage;
	public GameObject dialogPurchase;

	private int selectedIndex;

	void Start()
	{
		foreach(ItemInfo item in items)
			item.Init();
		UpdateMoneyLabel();
		ShowSelectedItem();
	}

	public abstract void OnItemSelected(int itemIndex);

	public abstract string PurchaseSuccessMessage();

	public abstract string PurchaseFailedMessage();

	public void OnNextItemClicked()
	{
		selectedIndex = (selectedIndex + 1) % items.Length;
		ShowSelectedItem();
	}

	public void OnPreviousItemClicked()
	{
		selectedIndex = (selectedIndex + items.Length - 1) % items.Length;
		ShowSelectedItem();
	}

	public void OnPurchaseClicked()
	{
		bool success = GetSelectedItemInfo().Purchase();
		lblPurchaseMessage.text = success ? PurchaseSuccessMessage() : PurchaseFailedMessage();
		dialogPurchase.SetActive(true);
		UpdateMoneyLabel();
	}

	/// <summary>
	/// Only an unlocked item leaves for the game scene.
	/// </summary>
	public void OnNextClicked()
	{
		if(GetSelectedItemInfo().isUnlocked)
		{
			GameController.SHOW_START_MENU = true;
			Application.LoadLevel(1);
		}
	}

	public ItemInfo GetSelectedItemInfo()
	{
		return items[selectedIndex];
	}

	public void UpdateMoneyLabel()
	{
		lblMoney.text = "$" + PrefsHelper.GetMoney();
	}

	void ShowSelectedItem()
	{
		for(int i = 0; i < items.Length; i++)
			items[i].gameObject.SetActive(i == selectedIndex);
		OnItemSelected(selectedIndex);
	}
}
