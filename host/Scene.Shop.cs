// The shop level objects: the shop with its cash and gun slots (under the two item tabs), the
// purchase confirm dialog and the upgrade confirm dialog.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	static partial void shopObjects()
	{
		// dc parents the shop under uiRoot and adds it, inactive, to the provider's list, so
		// uiRoot and provider must be set first, as mainLevel does before calling this.
		ShopControl shop = dc<ShopControl>(DCObjectType.shop);
		shop.animAnchor = add<Animation>("animAnchor", shop.transform).gameObject;
		shop.saleBanner = child(shop.gameObject, "saleBanner");
		label(shop.saleBanner, "SALE");
		// Index 0 is the cash tab and index 1 the guns tab, so the host's path shop/guns/gunSlot1
		// reaches a gun row.
		shop.itemTab = new[] { child(shop.gameObject, "cash"), child(shop.gameObject, "guns") };
		shop.shopTitleLabel = add<UILabel>("shopTitleLabel", shop.itemTab[0].transform);
		shop.cashItemSlot = new ItemControl[3];
		shop.gunItemSlot = new GunItemControl[3];
		// Each tab gets three rows, cashSlot0..2 and gunSlot0..2; objs names the two cost entries
		// per upgrade costOfReloadSpeed0 and costOfReloadSpeed1.
		for (int i = 0; i < 3; ++i) {
			shop.cashItemSlot[i] = slot<ItemControl>(shop, shop.itemTab[0], "cashSlot" + i);
			GunItemControl gun = shop.gunItemSlot[i] = slot<GunItemControl>(shop, shop.itemTab[1], "gunSlot" + i);
			gun.saleMark = child(gun.gameObject, "saleMark");
			label(gun.saleMark, "SALE");
			gun.costOfReloadSpeed = objs(gun, "costOfReloadSpeed", 2);
			gun.costOfBulletPower = objs(gun, "costOfBulletPower", 2);
		}
		shop.bucksItemTable = new List<string> { "BK01", "BK02", "BK03", "BK04" };
		shop.coinItemTable = new List<string> { "CN01", "CN02", "CN03", "CN04" };
		// The list is a copy, so changing the shop's table leaves GameSetup.guns as it was.
		shop.gunItemTable = new List<string>(GameSetup.guns);

		ShopConfirmControl confirm = dc<ShopConfirmControl>(DCObjectType.shopConfirmDlg);
		confirm.itemNameLabel = add<UILabel>("itemNameLabel", confirm.transform);
		confirm.saleMark = child(confirm.gameObject, "saleMark");
		label(confirm.saleMark, "SALE");

		UpgradeConfirmControl upgrade = dc<UpgradeConfirmControl>(DCObjectType.upgradeConfirmDlg);
		upgrade.upgradeTab = objs(upgrade, "upgradeTab", 2);
		label(upgrade.upgradeTab[0], "RELOAD SPEED");
		label(upgrade.upgradeTab[1], "BULLET POWER");
		upgrade.gaugeColor = new[] { new Color(0.3f, 0.8f, 1f), new Color(1f, 0.5f, 0.2f) };
		upgrade.gaugeUpgradeColor = new[] { Color.white, Color.white };
	}

	// A shop row under its tab, with its name and cost first; it reports to the shop.
	static T slot<T>(ShopControl shop, GameObject tab, string name) where T : ItemControl
	{
		// add records the row for fillAll, which later gives only its still-null engine and NGUI
		// fields placeholders, so the labels set here stay.
		T s = add<T>(name, tab.transform);
		s.parentObject = shop;
		s.itemName = add<UILabel>("itemName", s.transform);
		s.itemCost = add<UILabel>("itemCost", s.transform);
		return s;
	}
}
