/*
 * Runs the shop screen. It pages three lists of item IDs (bucks, coins and guns) through fixed
 * arrays of slot controls, sends buy and upgrade requests to confirm dialogs, and acts on the
 * switch dialog's answer. A tab change goes through the CurrentItemTab setter, which redraws with
 * updateItemTable. The startup overloads that take an argument pick the tab first and then run the
 * plain startup, which adds the credit menu and redraws again. Each list keeps its own page
 * offset, and that offset survives tab switches. When credit is short, popSwitchDlg opens the
 * switch dialog with this object as parent, and a yes answer comes back through message and
 * switches to the matching currency tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopControl : DCAnimSimpleObject {
	// inspector
	
	public ShopControl.ItemCategory currentItemTab;
		
	public GameObject animAnchor;
	public GameObject creditPos;
	
	public GameObject[] itemTab;
	public UILabel shopTitleLabel;
	
	public ItemControl[] cashItemSlot;
	public GunItemControl[] gunItemSlot;
	
	public GameObject saleBanner;
	
	// internal variable
	
	public List<string> bucksItemTable;
	public List<string> coinItemTable;
	public List<string> gunItemTable;
	
	/// <summary>
	/// Index into the matching table of the item shown in the first slot. The paging buttons move
	/// it by the slot count.
	/// </summary>
	public int showWindowBucks;
	public int showWindowCoin;
	public int showWindowGun;

	public enum ItemCategory {
		bucks = 0,
		coin = 1,
		gun = 2
	}
	
	/// <summary>
	/// The setter redraws, so every tab action and startup path that assigns it refreshes the slots
	/// straight away.
	/// </summary>
	public ItemCategory CurrentItemTab {
		get {
			return currentItemTab;
		}
		set {
			currentItemTab = value;
			updateItemTable();
		}
	}
	/// <summary>
	/// Sets the state flag before base.startup. Places the credit menu at the world position of
	/// creditPos. Shifts the tournament panel only when a tournament is running and a sale is on,
	/// and quit undoes this with shiftUI(false) under the same condition.
	/// </summary>
	public override void startup()
	{
		AppControl.Instance.stateFlag = "shop";
		base.startup();
 		
		Hashtable hashtable = new Hashtable();
		hashtable.Add("pos", creditPos.transform.position);
		UIMenuControl.appendMenu(DCObjectType.credit, hashtable);
		updateItemTable();
		
		TournamentSimpleInfoControl tournamentControl = DCObjectProvider.Instance.getObject(DCObjectType.tournamentSimpleInfo) as TournamentSimpleInfoControl;
		if (tournamentControl.isStarted && GameControl.Instance.isSale()) {			
			tournamentControl.shiftUI(true);
		}
	}
	
	public override void quit()
	{
		AppControl.Instance.stateFlag = string.Empty;
		TournamentSimpleInfoControl tournamentControl = DCObjectProvider.Instance.getObject(DCObjectType.tournamentSimpleInfo) as TournamentSimpleInfoControl;
		if (tournamentControl.isStarted && GameControl.Instance.isSale()) {			
				tournamentControl.shiftUI(false);
		}
		base.quit();
	}
	
	/// <summary>
	/// Same as startup, but goes through base.startupForced and leaves the tournament panel alone.
	/// The upgrade dialog calls this forced path after an upgrade, so the shop redraws.
	/// </summary>
	public override void startupForced()
	{
		// add menu
		AppControl.Instance.stateFlag = "shop";
		base.startupForced();
 		
		Hashtable hashtable = new Hashtable();
		hashtable.Add("pos", creditPos.transform.position);
		UIMenuControl.appendMenu(DCObjectType.credit, hashtable);
		updateItemTable();
	}
	
	/// <summary>
	/// arg must be a boxed ItemCategory, otherwise the cast throws. The tab is set before startup,
	/// so startup's redraw shows the requested tab.
	/// </summary>
	public override void startup(object arg)
	{	
		ItemCategory cat = (ItemCategory)arg;
		switch (cat) {
		case ItemCategory.bucks:
			tabAct_bucks();
			break;
		case ItemCategory.coin:
			tabAct_coins();
			break;
		case ItemCategory.gun:
			tabAct_gun();
			break;			
		}
		startup();
	}
	
	/// <summary>
	/// Sets the gun offset to the position of id in gunItemTable. If id is not found, the offset
	/// stays unchanged. There is no redraw here. The offset need not be a multiple of the slot
	/// count: index 5 with 4 slots shows items 5 to 8.
	/// </summary>
	public void selectGunItem(string id) {
		int i = 0;
		foreach (string gunId in gunItemTable) {
			if (gunId == id) {
				showWindowGun = i;
				break;
			}
			i++;
		}
	}
	
	public override void startupForced(object arg)
	{	
		ItemCategory cat = (ItemCategory)arg;
		switch (cat) {
		case ItemCategory.bucks:
			tabAct_bucks();
			break;
		case ItemCategory.coin:
			tabAct_coins();
			break;
		case ItemCategory.gun:
			tabAct_gun();
			break;			
		}
		startupForced();
	}
	
	
	/// <summary>
	/// The sale banner is updated on every redraw. Bucks and coins share cashItemSlot and tab index
	/// 0. The gun branch leaves shopTitleLabel as it was.
	/// </summary>
	public void updateItemTable() {
		if (GameControl.Instance.isSale()) {	
		
			saleBanner.SetActive(true);
		}
		else {
			
			saleBanner.SetActive(false);
		}
		switch (currentItemTab) {
		case ItemCategory.bucks:
				DCObject.tabSelect(itemTab, 0);
				shopTitleLabel.text = Localization.Get("getBucks");
				updateItemTable(cashItemSlot, bucksItemTable, showWindowBucks);
				break;
		case ItemCategory.coin:
				DCObject.tabSelect(itemTab, 0);
				shopTitleLabel.text = Localization.Get("getCoins");				
				updateItemTable(cashItemSlot, coinItemTable, showWindowCoin);
				break;
		case ItemCategory.gun:
				DCObject.tabSelect(itemTab, 1);
				updateItemTable(gunItemSlot, gunItemTable, showWindowGun);
				break;
		}
	}
	
	/// <summary>
	/// Slot i shows itemTable[i + showWindow], and slots past the end are hidden. Example: 6 items,
	/// 4 slots, offset 4 means slots 0 and 1 show items 4 and 5, and slots 2 and 3 are hidden.
	/// gunItemSlot can be passed here through array covariance.
	/// </summary>
	public void updateItemTable(ItemControl[] itemSlot, List<string> itemTable, int showWindow) {
		for (int i = 0, size = itemSlot.Length; i < size; i++) {
			if (i + showWindow > itemTable.Count - 1) {
				itemSlot[i].gameObject.SetActive(false);
			}
			else {
				itemSlot[i].gameObject.SetActive(true);
				itemSlot[i].updateItem(itemTable[i + showWindow]);
			}
		}
	}
	
	/// <summary>
	/// Any typeStr other than "reloadSpeed" is treated as a bullet-power upgrade. A gun that has
	/// not been bought gets an info-only dialog. Each stat stops at step 10.
	/// </summary>
	public void itemUpgrade(string id, string typeStr) {
		if (!GameControl.Instance.userData.isPurchasedItem(id)) {
			DCObjectProvider.Instance.startupObject(DCObjectType.switchDlg, new Dictionary<string, string>(){{"message", Localization.Get("buyGun")}, {"info", "yes"}});
			return;
		}
		
		GunProperty gunProp = GameControl.Instance.getGunProperty(id);
		GunUpgradeData gunUpData = GameControl.Instance.userData.getGunUpgradeData(id);
		if (gunProp == null)
		{
			return;
		}
		if (typeStr == "reloadSpeed"){
			// when already max level
			if (gunUpData.UpgradeStepReloadSpeed >= 10) {
				return;
			}
			// enable to use credit
			if (GameControl.Instance.userData.isExistCredit(gunProp.reloadCost[gunUpData.UpgradeStepReloadSpeed])) {
				DCObjectProvider.Instance.startupObject(DCObjectType.upgradeConfirmDlg, new Dictionary<string, string>(){{"id", id}, {"upgrade", typeStr}});
			}
			// give account deficiency 
			else {
				popSwitchDlg(gunProp.reloadCost[gunUpData.UpgradeStepReloadSpeed].costType);
			}
			
		}
		else {
			// when already max level
			if (gunUpData.UpgradeStepBulletPower >= 10) {
				return;
			}
			// enable to use credit
			if (GameControl.Instance.userData.isExistCredit(gunProp.bulletCost[gunUpData.UpgradeStepBulletPower])) {
				DCObjectProvider.Instance.startupObject(DCObjectType.upgradeConfirmDlg, new Dictionary<string, string>(){{"id", id}, {"upgrade", typeStr}});
			}
			// give account deficiency 
			else {
				popSwitchDlg(gunProp.bulletCost[gunUpData.UpgradeStepBulletPower].costType);
			}
		}

	}
	
	/// <summary>
	/// GameControl decides whether a purchase is possible. The confirm dialog receives the bare id.
	/// If the id has no ItemData, nothing happens.
	/// </summary>
	public void itemBuy(string id) {
		
		if (GameControl.Instance.itemIsPurchaseAvailable(id)) {
			DCObjectProvider.Instance.startupObject(DCObjectType.shopConfirmDlg, id);
		}
		else {
			ItemData currentData = GameControl.Instance.getItemData(id);
			if (currentData == null) {
				return;
			}
			popSwitchDlg(currentData.itemCost.costType);
		}
	}
	
	/// <summary>
	/// parentObject is set before startup, so the dialog's yes or no answer reaches message on this
	/// object. Any cost type other than bucks maps to the coin prompt.
	/// </summary>
	public void popSwitchDlg(DCCostType costType) {
		DCObject dcObject = DCObjectProvider.Instance.getObject(DCObjectType.switchDlg);
		dcObject.parentObject = this;
		if (costType == DCCostType.bucks) {
			dcObject.startup(new Dictionary<string, string>(){{"id", "bucksRequire"}, {"message", Localization.Get("switchMsg2")}});
		}
		else {
			dcObject.startup(new Dictionary<string, string>(){{"id", "coinRequire"}, {"message", Localization.Get("switchMsg3")}});
		}
	}
	
	public void itemEquip(string groupID, string id) {
		GameControl.Instance.userData.equipItem(groupID, id);
		// The other gun slots drop their equipped mark.
		updateItemTable();
	}
	
	
	/// <summary>
	/// Saves user data before leaving, so purchases and equips made in the shop are kept.
	/// </summary>
	public void buttonAct_close()
	{
		GameControl.Instance.saveUserData();
		UIMenuControl.outMenu();
	}
	
	public void buttonAct_prevItem()
	{		
		switch (CurrentItemTab) {
			case ItemCategory.bucks:
				// Going back from the first page wraps to the last full page, e.g. 10 items and 4
				// slots gives offset 6, showing items 6 to 9; fewer items than slots give offset 0.
				if (showWindowBucks - cashItemSlot.Length < 0) {
					showWindowBucks = Mathf.Max(0, bucksItemTable.Count - cashItemSlot.Length);
				}
				else {
					showWindowBucks -= cashItemSlot.Length;
				}
				updateItemTable();
				break;
			// Same wrap rule as bucks, using this tab's table.
			case ItemCategory.coin:
				if (showWindowCoin - cashItemSlot.Length < 0) {
					showWindowCoin = Mathf.Max(0, coinItemTable.Count - cashItemSlot.Length);
				}
				else {
					showWindowCoin -= cashItemSlot.Length;
				}
				updateItemTable();
				break;
			// Wraps by gun slot count.
			case ItemCategory.gun:
				if (showWindowGun - gunItemSlot.Length < 0) {
					showWindowGun = Mathf.Max(0, gunItemTable.Count - gunItemSlot.Length);
				}
				else {
					showWindowGun -= gunItemSlot.Length;
				}
				updateItemTable();
				break;
		}
		// PlayNow starts the slide animation at once, even if one is still playing.
		animAnchor.GetComponent<Animation>().PlayQueued("ui-shop-left",QueueMode.PlayNow);
	}
	
	/// <summary>
	/// Moves forward one page and wraps to 0 once the next page would start at or past the end.
	/// Example: 10 items and 4 slots go 0, 4, 8, then 0.
	/// </summary>
	public void buttonAct_nextItem()
	{		
		switch (CurrentItemTab) {
			case ItemCategory.bucks:
				if (showWindowBucks + cashItemSlot.Length >= bucksItemTable.Count) {
					showWindowBucks = 0;
				}
				else {
					showWindowBucks += cashItemSlot.Length;
				}
				updateItemTable();
				break;
			case ItemCategory.coin:
				if (showWindowCoin + cashItemSlot.Length >= coinItemTable.Count) {
					showWindowCoin = 0;
				}
				else {
					showWindowCoin += cashItemSlot.Length;
				}
				updateItemTable();
				break;
			case ItemCategory.gun:
				if (showWindowGun + gunItemSlot.Length >= gunItemTable.Count) {
					showWindowGun = 0;
				}
				else {
					showWindowGun += gunItemSlot.Length;
				}
				updateItemTable();
				break;
		}
		animAnchor.GetComponent<Animation>().PlayQueued("ui-shop-right",QueueMode.PlayNow);
	}
	
	public void tabAct_bucks()
	{
		CurrentItemTab = ItemCategory.bucks;
	}
	
	public void tabAct_coins()
	{
		CurrentItemTab = ItemCategory.coin;
	}
	
	public void tabAct_gun()
	{
		CurrentItemTab = ItemCategory.gun;		
	}
	
	/// <summary>
	/// Only a "yes" answer acts, moving to the currency tab the user lacked. Other ids and "no" are
	/// ignored.
	/// </summary>
	public void switchMsgControl(string id, string msg) {
		switch (id) {
		case "bucksRequire":
			if (msg == "yes") {
				// user desire to shopping credit
				tabAct_bucks();
			}
			break;
		case "coinRequire":
			if (msg == "yes") {
					// user desire to shopping credit
				tabAct_coins();
			}
			break;
		}
	}
	
	/// <summary>
	/// Only switchMessage is handled. arg must be a dictionary with "id" and "msg" keys, otherwise
	/// the lookup throws.
	/// </summary>
	public override void message(DCMsgType msg, object arg) {
		Dictionary<string, string> dic;
		switch (msg) {
		case DCMsgType.switchMessage:
			dic = arg as Dictionary<string, string>;
			switchMsgControl(dic["id"], dic["msg"]);
			break;
		}
	}
}
