using UnityEngine;

public class VehicleInfo : ItemInfo
{
	private static string PREFS_WEAPON_LEVEL = "weapon_level_";

	/// <summary>
	/// Indexed by weapon level. At level 1 the next upgrade costs 5000. At level 5, index 5 is
	/// out of range and -1 is returned.
	/// </summary>
	private int[] WEAPON_UPGRADES_COST = {0, 5000, 6000, 7000, 8000};

	public override string ItemPrefsSuffix()
	{
		return "vehicle_id_";
	}

	public int GetWeaponLevel()
	{
		// Stored per vehicle id, and the level defaults to 1.
		return PlayerPrefs.GetInt(ItemPrefsSuffix() + PREFS_WEAPON_LEVEL + id, 1);
	}

	public int GetWeaponUpgradeCost()
	{
		int currentWeaponLevel = GetWeaponLevel();
		if(currentWeaponLevel < WEAPON_UPGRADES_COST.Length )
			return WEAPON_UPGRADES_COST[currentWeaponLevel];
		else
			return -1;
	}

	public bool UpgradeWeaponLevel()
	{
		int currentMoney = PrefsHelper.GetMoney();
		int upgradeCost = GetWeaponUpgradeCost();

		// Fails when no upgrade remains (-1) or money is short. Exactly enough money succeeds.
		if(upgradeCost < 0 || upgradeCost > currentMoney)
		{
			return false;
		}
		
		int currentWeaponLevel = GetWeaponLevel();
		// The level is saved before the money is deducted.
		PlayerPrefs.SetInt(ItemPrefsSuffix() + PREFS_WEAPON_LEVEL + id, currentWeaponLevel + 1);

		PrefsHelper.SetMoney(currentMoney - upgradeCost);

		return true;
	}
}
