/*
 * Checks the vehicle shop: buying and unlocking through VehicleInfo and prefs money, PrefsHelper
 * defaults, browsing in vehicle select, weapon upgrades, starting a night or day game, and the
 * turning showcase. Selected reads the current item from Host.vehicleSelect and casts it to
 * VehicleInfo.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	static VehicleInfo Selected => (VehicleInfo)Host.vehicleSelect.GetSelectedItemInfo();

	[Fact]
	public void ItemInfoUnlocksOnlyForEnoughMoneyAndRemembersIt()
	{
		Scene.FreshPrefs();
		VehicleInfo vehicle = new GameObject("car").AddComponent<VehicleInfo>();
		vehicle.id = "van";
		vehicle.price = 500;
		PrefsHelper.SetMoney(499);
		// 499 is one short of the price 500, so the purchase fails and nothing unlocks; at exactly
		// 500 it succeeds and leaves 0.
		Assert.False(vehicle.Purchase());
		Assert.False(vehicle.isUnlocked);

		PrefsHelper.SetMoney(500);
		Assert.True(vehicle.Purchase());
		Assert.Equal(0, PrefsHelper.GetMoney());
		VehicleInfo again = new GameObject("car").AddComponent<VehicleInfo>();
		again.id = "van";
		// A fresh VehicleInfo with the same id reads the unlock back from prefs on Init.
		again.Init();
		Assert.True(again.isUnlocked);
	}

	[Fact]
	public void PrefsHelperDefaultsAndStores()
	{
		Scene.FreshPrefs();
		Assert.Equal(0, PrefsHelper.GetMoney());
		Assert.True(PrefsHelper.IsSoundOn());
		Assert.True(PrefsHelper.IsMusicOn());
		// On empty prefs, money is 0, sound and music are on and the steering index is 1; AddMoney
		// adds to the stored sum, 10 + 5 = 15.
		Assert.Equal(1, PrefsHelper.GetSteeringTypeIndex());
		PrefsHelper.SetMoney(10);
		PrefsHelper.AddMoney(5);
		PrefsHelper.SetMusicOn(false);
		PrefsHelper.SetSteeringTypeIndex(0);
		PrefsHelper.SetHighScore(70);
		Assert.Equal(15, PrefsHelper.GetMoney());
		Assert.False(PrefsHelper.IsMusicOn());
		Assert.Equal(0, PrefsHelper.GetSteeringTypeIndex());
		Assert.Equal(70, PrefsHelper.GetHighScore());
	}

	[Fact]
	public void BrowsingShowsAndPassesOnTheSelectedVehicle()
	{
		Scene.Start();
		// A weapon level of 3 set straight under the interceptor's key shows on the slider, and
		// the next upgrade then costs 7000.
		PlayerPrefs.SetInt("vehicle_id_weapon_level_interceptor", 3);
		Host.Run("vehicleSelect OnNextItemClicked");
		Assert.Equal("interceptor", Selected.id);
		Assert.False(Scene.Active("vehicle_police"));
		Assert.True(Scene.Active("vehicle_interceptor"));
		Assert.Equal(1, VehicleSelectController.SELECTED_VEHICLE_INDEX);
		Assert.Equal(3f, Host.vehicleSelect.sliderWeaponLevel.value);
		Assert.Equal("7000", Host.vehicleSelect.lblUpgradeCost.text);

		Host.Run("vehicleSelect OnPreviousItemClicked");
		Assert.Equal("police", Selected.id);
		Assert.Equal(0, VehicleSelectController.SELECTED_VEHICLE_INDEX);
	}

	[Fact]
	public void BuyingAVehicleTakesItsPriceAndHoldsOnTheNextStart()
	{
		Scene.Start();
		Host.Run("vehicleSelect OnNextItemClicked");
		PrefsHelper.SetMoney(2999);
		Host.Run("vehicleSelect OnPurchaseClicked");
		// 2999 is not enough for the second vehicle, so the purchase is refused with a message and
		// it stays locked.
		Assert.Equal("No money for new car!", Host.vehicleSelect.lblPurchaseMessage.text);
		Assert.False(Selected.isUnlocked);

		// Bought in a run of the program, which saves the prefs when it ends.
		PrefsHelper.SetMoney(3000);
		// Main reads these two commands from standard input, then ends and saves the prefs.
		Console.SetIn(new StringReader("vehicleSelect OnNextItemClicked\nvehicleSelect OnPurchaseClicked\n"));
		Host.Main(new string[0]);
		Assert.True(Scene.Active("dialogPurchase"));
		Assert.Equal("Car purchased!", Host.vehicleSelect.lblPurchaseMessage.text);
		Assert.Equal("$0", Host.vehicleSelect.lblMoney.text);

		PlayerPrefs.Open(Scene.prefsFile);
		// A new start after rereading the prefs file still finds the interceptor unlocked.
		Host.Start();
		Host.Run("vehicleSelect OnNextItemClicked");
		Assert.True(Selected.isUnlocked);
	}

	[Fact]
	public void WeaponUpgradesCostMoreEachLevelUntilMax()
	{
		Scene.Start();
		PrefsHelper.SetMoney(5999);
		// The first upgrade, from level 1, costs 5000, leaving 5999 − 5000 = 999; the next costs
		// 6000, so the second click is refused at level 2.
		Host.Run("vehicleSelect OnWeaponUpgradeClicked");
		Assert.Equal(999, PrefsHelper.GetMoney());
		Assert.Equal("6000", Host.vehicleSelect.lblUpgradeCost.text);
		Host.Run("vehicleSelect OnWeaponUpgradeClicked");
		Assert.Equal("No money for upgrade!", Host.vehicleSelect.lblPurchaseMessage.text);
		Assert.Equal(2, Selected.GetWeaponLevel());

		// 21000 pays for levels 3, 4 and 5 at exactly 6000 + 7000 + 8000; level 5 is the maximum,
		// shown as MAX.
		PrefsHelper.SetMoney(21000);
		foreach (string cost in new[] { "7000", "8000", "MAX" })
		{
			Host.Run("vehicleSelect OnWeaponUpgradeClicked");
			Assert.Equal(cost, Host.vehicleSelect.lblUpgradeCost.text);
		}
		// With the dialog closed, an upgrade click at max changes nothing and opens no dialog.
		Host.Run("dialogPurchase SetActive false");
		Host.Run("vehicleSelect OnWeaponUpgradeClicked");
		Assert.Equal(5, Selected.GetWeaponLevel());
		Assert.Equal(0, PrefsHelper.GetMoney());
		Assert.False(Scene.Active("dialogPurchase"));
	}

	[Fact]
	public void NightOrDayStartsTheGameWithTheSelectedUnlockedCar()
	{
		Scene.Start();
		Host.Run("vehicleSelect OnNextItemClicked");
		Host.Run("vehicleSelect OnCustomNextClicked");
		Assert.True(Scene.Active("dialogNightDay"));
		Host.Run("vehicleSelect OnNightDayClicked true");
		// The interceptor is still locked, so the game scene does not load and the level stays 0.
		Assert.Equal(0, Application.loadedLevel);

		PlayerPrefs.SetInt("vehicle_id_interceptor", 1);
		Host.Start();
		Host.Run("vehicleSelect OnNextItemClicked");
		Host.Run("vehicleSelect OnNightDayClicked true");
		// Once unlocked through its prefs key, a night start loads level 1 with vehicle 1 as the
		// player's car and vehicle 0 hidden.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(AmbientController.IS_NIGHT);
		Assert.Same(Host.game.vehicles[1], Host.game.carController);
		Assert.False(Host.game.vehicles[0].gameObject.activeSelf);
	}

	[Fact]
	public void ShowcaseTurnsAtItsSpeed()
	{
		Scene.Start();
		Host.Wait(1f);
		Vector3 facing = GameObject.Find("vehicle_police").transform.rotation * new Vector3(0f, 0f, 1f);
		// The expected heading is 35 × 1.02 = 35.7 degrees, whose sine is about 0.584, compared to
		// 3 decimal places.
		Assert.Equal(Math.Sin(35 * 1.02 * Math.PI / 180), facing.x, 3);
	}
}
