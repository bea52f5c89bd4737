/*
 * Extends the item selection screen with weapon upgrades and a night or day choice before moving
 * on. Selecting a car stores its index in a static field and refreshes the weapon slider and
 * upgrade cost label from that car's VehicleInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectController : ItemSelectController 
{
	public static int SELECTED_VEHICLE_INDEX = 0;

	public Slider sliderWeaponLevel;
	public Text lblUpgradeCost;

	public GameObject dialogNightDay;

	public override void OnItemSelected(int itemIndex)
	{
		SELECTED_VEHICLE_INDEX = itemIndex;
		
		RefreshWeaponLevel();
	}

	public override string PurchaseSuccessMessage()
	{
		return "Car purchased!";
	}
	
	public override string PurchaseFailedMessage()
	{
		return "No money for new car!";
	}

	public void OnCustomNextClicked()
	{
		dialogNightDay.SetActive(true);
	}

	public void OnNightDayClicked(bool IsNight)
	{
		AmbientController.IS_NIGHT = IsNight;

		OnNextClicked();
	}

	public void OnWeaponUpgradeClicked()
	{
		VehicleInfo currentVehicle = (VehicleInfo) GetSelectedItemInfo();

		int currentWeaponLevel = currentVehicle.GetWeaponLevel();

		// Level 5 counts as the maximum, so the method returns without showing the purchase
		// dialog.
		if(currentWeaponLevel == 5)
			return;
		
		bool success = currentVehicle.UpgradeWeaponLevel();
		if(success)
		{
			UpdateMoneyLabel();
			lblPurchaseMessage.text = "Weapon upgraded!";
		}
		else
		{
			lblPurchaseMessage.text = "No money for upgrade!";
		}
		
		RefreshWeaponLevel();

		dialogPurchase.SetActive(true);
	}

	private void RefreshWeaponLevel()
	{
		VehicleInfo currentVehicle = (VehicleInfo) GetSelectedItemInfo();
		sliderWeaponLevel.value = currentVehicle.GetWeaponLevel();
		// GetWeaponUpgradeCost returns -1 once no higher level has a price, which is shown as MAX.
		lblUpgradeCost.text =  currentVehicle.GetWeaponUpgradeCost() != -1 ? "" + currentVehicle.GetWeaponUpgradeCost() : "MAX";
	}

}
