/*
 * Confirms one gun upgrade. startup reads the gun id and upgrade kind and draws the icon, cost and
 * gauges. buttonAct_upgrade charges credit, applies the step, saves, and forces the shop to
 * restart so it redraws. Update keeps the second gauge switching between the current and next-step
 * fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeConfirmControl : DCAnimSimpleObject {
	
	public UILabel upgradeCostLabel;
	public UILabel upgradeMagnitudeLabel;
	public UILabel cautionLabel;
	
	public GameObject[] upgradeTab;
	public UISprite upgradeSlider;
	public UISprite upgradeSlider2;
	public GameObject iconAnchor;
	private ItemData itemData;
	private string id;
	private string upgrade;
	private int upStep;
	private UpgradeCost upCost;
	
	private float sliderAmt;
	private float sliderAmtUpgrade;
	
	public Color[] gaugeColor;
	public Color[] gaugeUpgradeColor;
	
	public float blinkTime = 0.1f;
	public float activeTime = 0.2f;
	
	private bool isBlink;
	private float timer;

	public override void startup(object arg)
	{
		base.startup();
		cautionLabel.text = Localization.Get("cautionDesc");
		Dictionary<string, string> dic = arg as Dictionary<string, string>;
		
		// If a key is missing, the method returns and the dialog stays open with its earlier
		// values.
		if (!dic.ContainsKey("id") || !dic.ContainsKey("upgrade")) {
			return;
		}
		id = dic["id"];
		upgrade = dic["upgrade"];
		if (upgrade == "reloadSpeed") {
			DCObject.tabSelect(upgradeTab, 0);
		}
		else {
			DCObject.tabSelect(upgradeTab, 1);
		}
		
		
		itemData = GameControl.Instance.getItemData(id);
		if ( itemData == null) {			
			quit();
			return;
		}
		// Relies on itemData having been set just above, since it reads referencePath.
		updateItemTable();
	}
	
	public void updateItemTable() {
		// delete item icon
		foreach (Transform item in iconAnchor.transform) {
			Object.Destroy(item.gameObject);
		}
		// create item icon
		GameObject go = DCResourceManager.getObject(itemData.referencePath);
		GameObject instance = Object.Instantiate(go) as GameObject;
		instance.transform.parent = iconAnchor.transform;
		instance.transform.localScale = Vector3.one;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
		
		
		if (upgrade == "reloadSpeed") {
			// slider color
			upgradeSlider.color = gaugeColor[0];
			upgradeSlider2.color = gaugeUpgradeColor[0];
			//slider update
			upStep = GameControl.Instance.userData.getUpgradeStepReloadSpeed(id);
			upCost = GameControl.Instance.getGunProperty(id).reloadCost[upStep];
			upgradeMagnitudeLabel.text = string.Format("{0}x", GameControl.Instance.getGunProperty(id).reloadCost[upStep+1].magnitude.ToString());
			upgradeCostLabel.text = GameControl.Instance.getGunProperty(id).reloadCost[upStep].getCostString();
			float timeSpan = GameControl.Instance.getGunProperty(id).reloadBasicSpeed/GameControl.Instance.getGunProperty(id).reloadCost[upStep].magnitude;
			// The reload time is basic speed divided by magnitude, and (4 - t) / 3 maps a time of
			// 4 to 0 and a time of 1 to 1. Example: basic 3 and magnitude 1.5 give t = 2, so fill
			// is 0.667.
			sliderAmt = (4f - timeSpan)/3f;
			timeSpan = GameControl.Instance.getGunProperty(id).reloadBasicSpeed / GameControl.Instance.getGunProperty(id).reloadCost[upStep+1].magnitude;
			sliderAmtUpgrade = (4f - timeSpan)/3f;
		}
		else {
			// slider color
			upgradeSlider.color = gaugeColor[1];
			upgradeSlider2.color = gaugeUpgradeColor[1];
			// slider update
			upStep = GameControl.Instance.userData.getUpgradeStepBulletPower(id);
			upCost = GameControl.Instance.getGunProperty(id).bulletCost[upStep];
			upgradeMagnitudeLabel.text = string.Format("{0}x", GameControl.Instance.getGunProperty(id).bulletCost[upStep+1].magnitude.ToString());
			upgradeCostLabel.text = GameControl.Instance.getGunProperty(id).bulletCost[upStep].getCostString();
			float power = GameControl.Instance.getGunProperty(id).bulletBasicPower * GameControl.Instance.getGunProperty(id).bulletCost[upStep].magnitude;
			// Power is basic power times magnitude, scaled by 150. Example: basic 50 and magnitude
			// 2 give 100 / 150 = 0.667.
			sliderAmt = power/150f;
			power = GameControl.Instance.getGunProperty(id).bulletBasicPower * GameControl.Instance.getGunProperty(id).bulletCost[upStep+1].magnitude;
			sliderAmtUpgrade = power/150f;
		}
		upgradeSlider.fillAmount = sliderAmt;
		// The second gauge starts empty. Update then switches it between the current and upgraded
		// fill.
		upgradeSlider2.fillAmount = 0f;
		upgradeCostLabel.text = upCost.getCostString();		
	}
	
	/// <summary>
	/// Credit is checked and then consumed, and the stat rises only if consumeCredit returns true.
	/// Saving and the forced shop restart happen whenever the first check passes, even if no
	/// upgrade was applied.
	/// </summary>
	public void buttonAct_upgrade()
	{
		// give deficiency of credit
		if (!GameControl.Instance.userData.isExistCredit(upCost)) {
			return;
		}
		switch (upgrade) {
		case "reloadSpeed":
			if (GameControl.Instance.userData.consumeCredit(upCost)) {
				GameControl.Instance.userData.upgradeReloadSpeed(id);
			}
			break;
		case "bulletPower":
			if (GameControl.Instance.userData.consumeCredit(upCost)) {
				GameControl.Instance.userData.upgradeBulletPower(id);
			}
		break;
		}
		GameControl.Instance.saveUserData();
		DCObjectProvider.Instance.startupObjectForced(DCObjectType.shop);
		quit();
	}
	
	public void buttonAct_cancel()
	{
		quit();
	}
	
	/// <summary>
	/// &amp;&amp; binds before ||, so each phase lasts its own time. Once isBlink turns true, the
	/// gauge shows the current fill for blinkTime, then the upgraded fill for activeTime. With the
	/// defaults, the upgraded fill shows for 0.2 s and the current fill for 0.1 s.
	/// </summary>
	private void Update() {
		timer += Time.deltaTime;
		if (isBlink && timer > blinkTime || !isBlink && timer > activeTime ) {
			timer = 0f;
			isBlink = !isBlink;
			if (isBlink) {
				upgradeSlider2.fillAmount = sliderAmt;
			}
			else {
				upgradeSlider2.fillAmount = sliderAmtUpgrade;
			}
		}
	}
}
