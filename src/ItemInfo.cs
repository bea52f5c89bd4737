/*
 * Base for shop items whose unlock state is stored in PlayerPrefs under the subclass suffix plus
 * the id, with 1 meaning unlocked.
 */
using UnityEngine;

public abstract class ItemInfo : MonoBehaviour
{

	public string id;
	public int price;
	public bool isUnlocked;

	public abstract string ItemPrefsSuffix ();

	public virtual void Init ()
	{
		if (isUnlocked) {
			return;
		}
		int valueInt = PlayerPrefs.GetInt (ItemPrefsSuffix () + id, 0);
		isUnlocked = valueInt == 1;
	}

	public bool Purchase ()
	{
		int money = PrefsHelper.GetMoney ();
		// A price equal to the money still succeeds and leaves zero.
		if (price > money) {
			return false;
		}
		PlayerPrefs.SetInt (ItemPrefsSuffix () + id, 1);
		PrefsHelper.SetMoney (money - price);
		isUnlocked = true;


		return true;
	}

}
