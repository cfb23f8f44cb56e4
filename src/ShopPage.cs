/*
 * Drives shop entries: ItemControl shows an item's localized name, description, cost and icon and
 * sends buy presses to the parent ShopControl. GunItemControl adds buy, equip and equipped states
 * plus reload-speed and bullet-power upgrade displays. updateItem is the entry point: it loads the
 * ItemData and refreshes the button through the overridden method, and the gun version then
 * refreshes the sale mark and upgrade info.
 */
using UnityEngine;
using LitJson;

public class GunItemControl : ItemControl {
	//Local Property
	public enum PurchaseCondition {
		notBuy = 0,
		purchased = 1,
		equipped = 2
	}
	/// <summary>
	/// Set by updatePurchaseButton and read by buttonAct_buy to choose between buying and
	/// equipping.
	/// </summary>
	protected PurchaseCondition purchaseCond;

	public GameObject equipMarkObject;
	public GameObject saleMark;
	public GameObject[] costOfReloadSpeed;
	public GameObject[] costOfBulletPower;
	public UISprite upgradeReloadSpeedSlider;
	public UISprite upgradeBulletPowerSlider;
	public UILabel upgradeReloadSpeedCostLabel;
	public UILabel upgradeBulletPowerCostLabel;
	public UILabel upgradeReloadSpeedMagnitude;
	public UILabel upgradeBulletPowerMagnitude;
	public UILabel upgradeReloadSpeedNameLabel;
	public UILabel upgradeBulletPowerNameLabel;
	public UILabel purchaseIndicatorLabel;

	private GunProperty gProp;
	private GunUpgradeData gData;

	//Local Method

	public override void updateItem(string itemID) {
		base.updateItem(itemID);

		// The base method leaves itemData null for an unknown id, so nothing else is shown.
		if(itemData == null) {
			return;
		}

		ItemData item = GameControl.Instance.getItemData(itemID);
		// The sale mark shows only for an unpurchased sale item while GameControl reports a sale.
		if(item.isSale && !GameControl.Instance.userData.isPurchasedItem(itemID) && GameControl.Instance.isSale()) {
			saleMark.SetActive(true);
		} else {
			saleMark.SetActive(false);
		}

		updateUpgradeInfo();
	}

	public void updateUpgradeInfo() {
		int reloadSpeedIdx = GameControl.Instance.userData.getUpgradeStepReloadSpeed(id);
		int bulletPowerIdx = GameControl.Instance.userData.getUpgradeStepBulletPower(id);

		gProp = GameControl.Instance.getGunProperty(id);
		gData = GameControl.Instance.userData.getGunUpgradeData(id);
		if (gProp == null) return;

		//Init Upgrde Slider
		float fullReload = gProp.reloadBasicSpeed / gProp.reloadCost[reloadSpeedIdx].magnitude;
		float fullBullet = gProp.bulletCost[bulletPowerIdx].magnitude * gProp.bulletBasicPower;

		// Reload fill maps a time of 4 to empty and 1 to full: basic speed 2 at magnitude 1.0
		// gives (4−2)/3 ≈ 0.67. Bullet fill is power over 150, so 50 × 1.5 = 75 gives 0.5.
		upgradeReloadSpeedSlider.fillAmount = (4-fullReload)/3;
		upgradeBulletPowerSlider.fillAmount = fullBullet/150f;

		//activate
		DCObject.tabSelect(costOfReloadSpeed, gProp.reloadCost[reloadSpeedIdx].getCostString() == "Max" ? 1 : 0);
		DCObject.tabSelect(costOfBulletPower, gProp.bulletCost[bulletPowerIdx].getCostString() == "Max" ? 1 : 0);

		upgradeReloadSpeedCostLabel.text = gProp.reloadCost[reloadSpeedIdx].getCostString();
		upgradeBulletPowerCostLabel.text = gProp.bulletCost[bulletPowerIdx].getCostString();
		upgradeReloadSpeedNameLabel.text = string.Format("{0} [ffee55]x{1}[-]", Localization.Get("reloadSpeed"), gProp.reloadCost[reloadSpeedIdx].magnitude.ToString("0.0"));
		upgradeBulletPowerNameLabel.text = string.Format("{0} [ffee55]x{1}[-]", Localization.Get("bulletPower"), gProp.bulletCost[bulletPowerIdx].magnitude.ToString("0.0"));
	}

	public override void updatePurchaseButton() {
		if(itemCost == null || itemData == null) {
			return;
		}

		// Purchased items show no price and read equipped or equip; unpurchased ones read buy with
		// the sale or normal price.
		if(GameControl.Instance.userData.isPurchasedItem(id)) {
			itemCost.text = string.Empty;
			if(GameControl.Instance.userData.isEquipItem(id)) {
				equipMarkObject.SetActive(true);
				purchaseIndicatorLabel.text = string.Format("[ffdd55]{0}[-]", Localization.Get("equiped"));
				purchaseIndicatorLabel.alignment = NGUIText.Alignment.Center;
				purchaseCond = PurchaseCondition.equipped;
			} else {
				equipMarkObject.SetActive(false);
				purchaseIndicatorLabel.text = string.Format("{0}", Localization.Get("equip"));
				purchaseIndicatorLabel.alignment = NGUIText.Alignment.Center;
				purchaseCond = PurchaseCondition.purchased;
			}
		} else {
			equipMarkObject.SetActive(false);
			purchaseIndicatorLabel.text = string.Format("{0}", Localization.Get("buy"));
			purchaseIndicatorLabel.alignment = NGUIText.Alignment.Left;
			if(itemData.isSale && GameControl.Instance.isSale()) {
				itemCost.text = itemData.itemCost.getSaledCostString(30, false);
			} else {
				itemCost.text = itemData.itemCost.getCostString();
			}
			purchaseCond = PurchaseCondition.notBuy;
		}
	}

	public void buttonAct_buy() {
		switch(purchaseCond) {
		case PurchaseCondition.notBuy:
			(parentObject as ShopControl).itemBuy(id);
			break;
		case PurchaseCondition.purchased:
			(parentObject as ShopControl).itemEquip("GN", id);
			break;
		}

		// An equipped gun matches no case, so the press only refreshes the button.
		updatePurchaseButton();
	}

	public void buttonAct_upgradeReloadSpeed(){
		(parentObject as ShopControl).itemUpgrade(id, "reloadSpeed");
	}

	public void buttonAct_upgradeBulletPower() {
		(parentObject as ShopControl).itemUpgrade(id, "bulletPower");
	}

}

public class ItemControl : DCObject {

	public string id;
	public GameObject iconAnchor;
	public UILabel itemName;
	public UILabel itemCost;
	public UILabel itemDesc;

	protected ItemData itemData;

	//Local Method
	public virtual void updateItem(string itemID) {
		itemData = GameControl.Instance.getItemData(itemID);
		if(itemData == null) {
			Debug.Log("not exist item, go to shop Object & look at itemtable");
			return;
		}
		// id is assigned only after the item is found, so an unknown id keeps the previous one.
		id = itemID;
		// Virtual call, so GunItemControl's version runs for guns.
		updatePurchaseButton();
		if(itemName != null) {
			itemName.text = Localization.Get(itemData.itemName);
		}

		if(itemDesc != null) {
			itemDesc.text = Localization.Get(itemData.itemDesc);
		}

		updateItemIcon();
	}

	public virtual void updatePurchaseButton() {
		if(itemCost == null || itemData == null) {
			return;
		}

		if(itemData.isSale && GameControl.Instance.isSale()) {
			itemCost.text = itemData.itemCost.getSaledCostString(30, false);
		} else {
			itemCost.text = itemData.itemCost.getCostString();
		}
	}

	public virtual void updateItemIcon() {
		// Unity's Destroy takes effect at the end of the frame, so destroying children does not
		// disturb this loop over the transform.
		foreach (Transform child in iconAnchor.transform) {
			Destroy(child.gameObject);
		}

		GameObject refObject = DCResourceManager.getObject (itemData.referencePath);
		
		GameObject icon = Instantiate(refObject) as GameObject;
		// After parenting, scale and position are reset so the icon sits on the anchor at unit
		// scale.
		icon.transform.parent = iconAnchor.transform;
		icon.transform.localScale = Vector3.one;
		icon.transform.localPosition = Vector3.zero;
	}

	public void buttonAct_buy() {
		(parentObject as ShopControl).itemBuy(id);
	}
}
