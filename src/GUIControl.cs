using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Runs the screen shown before each round. It shows the season score, the current round's clear
/// line and participant count, and the speed-loader stock with a purchase button. Start and exit
/// both wait for the loading screen to signal impact before switching game step.
/// </summary>
public class RoundInfoControl : DCAnimSimpleObject {
    public UILabel itemCountLabel;
    public UILabel itemCostLabel;
    public UILabel seasonScoreLabel;

    public GameObject[] roundContents;
    
    public UILabel[] roundBox_stageLable;
    public UILabel[] roundBox_passLable;
    public UILabel[] roundBox_playerLable;
    public GameObject rounBoxAnimAnchor;
    public Transform fragmentPrefab;
    public GameObject[] roundBoxObject;

    public GameObject creditPointObject;

    /// <summary>
    /// Gun properties of the equipped "GN" item, resolved in startup before display runs;
    /// updateSpeedloaderButton reads its additionalSpeedloader.
    /// </summary>
    GunProperty gp;

    /// <summary>
    /// Blocks a second start tap from hooking nextStep onto the loading screen twice; reset on
    /// every startup.
    /// </summary>
    bool isNextButtonPress;

	/// <summary>
	/// Order matters: the credit menu is placed at creditPointObject's position, the gun bonus is
	/// copied into gameData before display reads it, and the round-box animation for the current
	/// round starts only after base.startup.
	/// </summary>
	public override void startup () {
        isNextButtonPress = false;
        GameControl.Instance.userData.OnSpeedLoaderChange += updateSpeedloaderButton;

        Hashtable ht = new Hashtable();
        ht.Add("pos", creditPointObject.transform.position);
        UIMenuControl.appendMenu(DCObjectType.credit, ht);

        gp = GameControl.Instance.getGunProperty(GameControl.Instance.userData.getGroupedEquipedItem("GN"));
        GameControl.Instance.gameData.AdditionalSpeedloadNum = gp.additionalSpeedloader;

        display();

        base.startup();

        roundBoxAnimPlay(GameControl.Instance.userData.getCheckpointData(GameControl.Instance.tournamentType).RoundsNum);
    }

    /// <summary>
    /// nextStep is not called directly; it runs when the loading screen raises OnActionImpact.
    /// </summary>
    public void buttonAct_start() {
        if (isNextButtonPress) return;
        isNextButtonPress = true;
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact += nextStep;
        DCObjectProvider.Instance.startupObject(DCObjectType.loading);
    }

    public void nextStep() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        // Unsubscribing before anything else keeps a later use of the shared loading object from
        // calling back into this screen.
        loading.OnActionImpact -= nextStep;
        DCObjectProvider.Instance.quitObject(DCObjectType.loading);
        GameControl.Instance.nextStep(DCGameStep.stageStartMsg);
        quit();
    }

    public void buttonAct_exitGame() {
        DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg, new Dictionary<string, string>() { {"id", "exit"}, {"message", Localization.Get("switchMsg5")} }, this);
    }

    /// <summary>
    /// sn is the zero-based current round and indexes both the label arrays and the reward tables.
    /// For example, RoundsNum 2 writes "3" into roundBox_stageLable[2] and shows roundClearLine[2]
    /// and roundParticipant[2].
    /// </summary>
    void display() {
        UserData ud = GameControl.Instance.getUserData();
        RewardData rd = GameControl.Instance.rewardData;
        CheckPointData cd = GameControl.Instance.getCheckPointData();

        int sn = cd.RoundsNum;

        updateSpeedloaderButton();
        
        itemCostLabel.text = string.Format("(c){0}", 100);
        
        // On the first round there is no previous result, so the "(+LastScore)" increment is left
        // out.
        if (cd.RoundsNum == 0)
            seasonScoreLabel.text = string.Format("[ffdd55]{0}[-]", cd.RoundsScore);
        else
            seasonScoreLabel.text = string.Format("[ffdd55]{0}[-](+{1})", cd.RoundsScore, ud.LastScore);
        
        roundBox_stageLable[sn].text = (cd.RoundsNum + 1).ToString();
        roundBox_passLable[sn].text = string.Format("[ffdd55]{0}[-] {1}", rd.roundClearLine[cd.RoundsNum], Localization.Get("passP"));
        roundBox_playerLable[sn].text = string.Format("[ffdd55]{0}[-] {1}", rd.roundParticipant[cd.RoundsNum], Localization.Get("competitorP"));

        // The tab shows the previous round (sn - 1) here, and actionImpactAction later switches it
        // to sn. Round 0 has no previous round, so it is shown directly.
        if (sn != 0) DCObject.tabSelect(roundContents, sn - 1);
        else DCObject.tabSelect(roundContents, sn);
    }

    /// <summary>
    /// Shows owned plus bonus against a cap of 3 plus bonus. For example, 2 owned with a gun bonus
    /// of 1 reads "3 / 4".
    /// </summary>
    public void updateSpeedloaderButton() {
        itemCountLabel.text = string.Format("{2}\n[ffdd55]{0}[-] / {1}", GameControl.Instance.userData.SpeedLoaderNum + gp.additionalSpeedloader, 3 + gp.additionalSpeedloader, Localization.Get("speedLoader"));
    }

    /// <summary>
    /// The cap of 3 is checked against owned loaders only, without the gun bonus. Each purchase
    /// costs 100 coins, matching the price shown by display.
    /// </summary>
    public void buttonAct_buySpeedLoader() {
        if (GameControl.Instance.userData.SpeedLoaderNum >= 3)
            return;

        if (!GameControl.Instance.userData.isExistCredit(DCCostType.coin, 100)) {
            // The dialog's reply comes back through message as id "coin", with this screen as its
            // parent.
            DCObject switchDlgObj = DCObjectProvider.Instance.getObject(DCObjectType.switchDlg);
            switchDlgObj.parentObject = this;
            switchDlgObj.startup(new Dictionary<string, string>() { { "id", "coin" }, { "message", Localization.Get("switchMsg3") } });
            return;
        }

        GameControl.Instance.userData.SpeedLoaderNum += 1;
        GameControl.Instance.userData.consumeCredit(DCCostType.coin, 100);
    }

    /// <summary>
    /// Handles dialog replies. Only a "yes" matters: for "coin" it opens the shop at the coin
    /// category, and for "exit" it returns to the title via the loading screen. Any other id or
    /// answer is ignored.
    /// </summary>
    public void switchControl(string id, string msg) {
        if (id == "coin" && msg == "yes")
            UIMenuControl.popMenu(DCObjectType.shop, ShopControl.ItemCategory.coin);

        if (id == "exit" && msg == "yes") {
            DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
            loading.OnActionImpact += nextExit;
            DCObjectProvider.Instance.startupObject(DCObjectType.loading);
        } 
    }

    public void nextExit() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact -= nextExit;
        DCObjectProvider.Instance.quitObject(DCObjectType.loading);
        GameControl.Instance.nextStep(DCGameStep.titleIntro);
        quit();
    }

    /// <summary>
    /// A switchMessage carries a dictionary with "id" and "msg" keys; other message types are
    /// ignored.
    /// </summary>
    public override void message(DCMsgType msg, System.Object arg) {
        switch (msg) {
            case DCMsgType.switchMessage:
                Dictionary<string, string> dic = arg as Dictionary<string, string>;
                switchControl(dic["id"], dic["msg"]);
                break;
        }
    }

    /// <summary>
    /// Round numbers 0 to 4 pick one pop clip each; any other value plays nothing.
    /// </summary>
    public void roundBoxAnimPlay(int n) {
        switch (n) {
            case 0:
                rounBoxAnimAnchor.animation.Play("ui-roundInfo-plane-pop");
                break;
            case 1:
                rounBoxAnimAnchor.animation.Play("ui-roundInfo-plane-pop2");
                break;
            case 2:
                rounBoxAnimAnchor.animation.Play("ui-roundInfo-plane-pop3");
                break;
            case 3:
                rounBoxAnimAnchor.animation.Play("ui-roundInfo-plane-pop4");
                break;
            case 4:
                rounBoxAnimAnchor.animation.Play("ui-roundInfo-plane-pop5");
                break;
        }
    }

    /// <summary>
    /// Runs at the animation's impact point. The current round's tab is selected, and the grass
    /// fragment effect is popped on that round's box.
    /// </summary>
    public override void actionImpactAction() {
        base.actionImpactAction();
        int sn = GameControl.Instance.userData.getCheckpointData(GameControl.Instance.tournamentType).RoundsNum;
        DCObject.tabSelect(roundContents, sn);

        DCObject fragment = DCObjectProvider.Instance.getObject(DCObjectType.roundGrass_frag);
        Transform t = fragment.transform;
        // Parenting to the box first lets the local resets put the fragment exactly at the box's
        // origin. Reparenting to the box's parent keeps that world pose while detaching it from
        // the box itself.
        t.parent = roundBoxObject[sn].transform;
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.parent = roundBoxObject[sn].transform.parent;

        fragment.startup();
    }
}

/// <summary>
/// Runs the season result screen. It ranks the last score, shows the matching trophy and prize,
/// credits the prize, and counts gold, silver or bronze for the current checkpoint. Fireworks pop
/// at random points inside ptcArea for as long as the screen updates.
/// </summary>
public class SeasonResultControl : DCAnimSimpleObject {
    public UILabel rankLabel;
	public UILabel prizeRankLabel;
	public UILabel prizeLabel;

    public GameObject[] trophyObject;

    public GameObject markAnimObj;
    public GameObject trophyAnimObj;

    public GameObject creditPointObject;

    /// <summary>
    /// Fireworks spawn at random points inside this collider. The first one waits startTime, and
    /// later ones wait fireTime plus or minus fireTimeTor.
    /// </summary>
    public BoxCollider ptcArea;
    public float startTime;
    public float fireTime;
    public float fireTimeTor;

    /// <summary>
    /// timer accumulates frame time; dTime is the wait before the next firework.
    /// </summary>
    float timer, dTime;

    bool isNextButtonPress;

	/// <summary>
	/// display runs first; it credits and saves the prize. Medal counters are updated afterwards
	/// and saved again at the end.
	/// </summary>
	public override void startup () {
        isNextButtonPress = false;

		display();

        CheckPointData cpd = GameControl.Instance.getCheckPointData();

        // Rank is recomputed from the same LastScore as in display. Only ranks 1 to 3 add a medal;
        // other ranks leave the counters unchanged.
        int rn = GameControl.Instance.gameData.getRank(GameControl.Instance.userData.LastScore);

        switch (rn) {
            case 1:
                cpd.goldCount += 1;
                break;
            case 2:
                cpd.silverCount += 1;
                break;
            case 3:
                cpd.bronzeCount += 1;
                break;
        }

        Hashtable ht = new Hashtable();
        ht.Add("pos", creditPointObject.transform.position);
        // The credit menu on this screen is requested without its shop button.
        ht.Add("shopBtn", "no");
        UIMenuControl.appendMenu(DCObjectType.credit, ht);

        timer = 0;
        // The first firework fires after startTime; later intervals are drawn randomly in Update.
        dTime = startTime;

        base.startup();

        DCUtility.soundPop(gameObject, "award");
        GameControl.Instance.saveUserData();
	}

    public override void quit() {
		base.quit();
    }

	/// <summary>
	/// The rank is 1-based, so every array here is indexed with rn - 1. Rank 2, for example,
	/// selects trophyObject[1], bucksPrize[1] and coinPrize[1].
	/// </summary>
	void display() {
		GameData gd = GameControl.Instance.gameData;
		UserData ud = GameControl.Instance.getUserData();
		TournamentData td = GameControl.Instance.getTournamentData();
        CheckPointData cpd = GameControl.Instance.getCheckPointData();

		int rn = gd.getRank (ud.LastScore);

        DCObject.tabSelect(trophyObject, rn - 1);
		
        rankLabel.text = string.Format ("RANK # {0}", rn);
		
        prizeRankLabel.text = string.Format ("{0} {1}", Localization.Get("tRank"), DCUtility.getNumberSeqString (rn, true));
        // The bucks amount is shown only when the prize includes bucks; coins are always shown.
        if(td.bucksPrize[rn - 1] > 0)
            prizeLabel.text = string.Format ("(b){0}   (c){1}", td.bucksPrize[rn - 1], td.coinPrize [rn - 1]);
        else
            prizeLabel.text = string.Format ("(c){0}", td.coinPrize [rn - 1]);

		// The prize is credited inside display itself and saved immediately.
		ud.BucksNum += td.bucksPrize[rn - 1];
		ud.CoinNum += td.coinPrize [rn - 1];

        GameControl.Instance.saveUserData();

        // QueueMode.PlayNow starts both pop clips at once instead of waiting behind clips already
        // playing.
        markAnimObj.animation.PlayQueued("ui-seasonResult-mark-pop", QueueMode.PlayNow);
        trophyAnimObj.animation.PlayQueued("ui-seasonResult-trophy-pop", QueueMode.PlayNow);
	}

    /// <summary>
    /// Continues to the tournament intro through the loading screen; the flag stops repeated taps.
    /// </summary>
    public void buttonAct_next() {
        if (isNextButtonPress) return;
        isNextButtonPress = true;
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact += nextStep;
        DCObjectProvider.Instance.startupObject(DCObjectType.loading);
    }

    public void nextStep() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact -= nextStep;
        DCObjectProvider.Instance.quitObject(DCObjectType.loading);
        GameControl.Instance.nextStep(DCGameStep.tournamentIntro);

        quit();
    }

    /// <summary>
    /// Returns to the title screen once the loading screen signals impact.
    /// </summary>
    public void buttonAct_exit() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact += nextExit;
        DCObjectProvider.Instance.startupObject(DCObjectType.loading);
    }

    public void nextExit() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact -= nextExit;
        DCObjectProvider.Instance.quitObject(DCObjectType.loading);
        GameControl.Instance.nextStep(DCGameStep.titleIntro);
        quit();
    }

    /// <summary>
    /// When the accumulated time passes dTime, the timer resets to zero, dropping any overshoot. A
    /// new interval is then drawn from fireTime ± fireTimeTor; for example, 1.5 ± 0.5 gives a wait
    /// between 1.0 and 2.0 seconds.
    /// </summary>
    void Update() {
        timer += Time.deltaTime;
        if (timer > dTime) {
            timer = 0;

            dTime = UnityEngine.Random.Range(fireTime - fireTimeTor, fireTime + fireTimeTor);

            DCUtility.effectPop(DCObjectType.ptc_firework, DCUtility.getRandomPosFromCollider(ptcArea));
        }
    }
}

/// <summary>
/// Runs the tournament selection screen. It initializes round stages, then shows each tournament's
/// season progress and lock state. Chosen tournaments proceed to the tournament intro via the
/// loading screen.
/// </summary>
public class SelectTournamentControl : DCAnimSimpleObject {
	public UILabel[] seasonNumLabel;
    public GameObject[] completeObject;
    public GameObject[] lockObject;

    public UISprite[] tournamnetMark;
    public UISprite[] stillSprite;

    bool isNextButtonPress;

    /// <summary>
    /// Opens a fixed external store page with Application.OpenURL.
    /// </summary>
    public void buttonAct_ad() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.archer");
    }

	public override void startup () {
        isNextButtonPress = false;

        // Stage initialization runs before display reads the checkpoint data.
        GameControl.Instance.initAllRoundStage();
		
        display();

		base.startup ();

        DCUtility.soundPop(gameObject, "steelChain");
    }

    void display() {
        UserData ud = GameControl.Instance.userData;

        // Label i maps to checkpoint i. A season number of 100 or more hides the label and shows
        // the completion object. Otherwise the label reads LOCKED or "SEASON n/100".
        for (int i = 0; i < seasonNumLabel.Length; i++) {
            if (ud.getCheckpointData(i).SeasonNum >= 100) {
                seasonNumLabel[i].gameObject.SetActive(false);
                completeObject[i].SetActive(true);
                continue;
            }
            completeObject[i].SetActive(false);
            seasonNumLabel[i].gameObject.SetActive(true);

            seasonNumLabel[i].text = ud.getCheckpointData(i).isLocked ? 
                "[ff3300]LOCKED[-]" : 
                string.Format("SEASON [ffee55]{0}[-]/100", ud.getCheckpointData(i).SeasonNum);
        }

        // Lock object i maps to checkpoint i + 1, so checkpoint 0 has no lock indicator. Locked
        // entries are tinted to half grey; unlocked ones are reset to white.
        for (int i = 0; i < lockObject.Length; i++) {
            if(ud.getCheckpointData(i + 1).isLocked) {
                lockObject[i].SetActive(true);
                tournamnetMark[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                stillSprite[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
            else {
                lockObject[i].SetActive(false);
                tournamnetMark[i].color = Color.white;
                stillSprite[i].color = Color.white;
            }
        }
    }

	public void buttonAct_prev() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact += preStep;
        DCObjectProvider.Instance.startupObject(DCObjectType.loading);
	}

    public void preStep() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact -= preStep;
        DCObjectProvider.Instance.quitObject(DCObjectType.loading);

        GameControl.Instance.nextStep(DCGameStep.titleIntro);
        quit();
    }

    /// <summary>
    /// This button selects tournament type 4, while t1 to t4 select types 0 to 3.
    /// </summary>
    public void buttonAct_t0() {
        if (isNextButtonPress) return;
        isNextButtonPress = true;

        GameControl.Instance.tournamentType = 4;

        buttonAct_next();
    }

    public void buttonAct_t1() {
        if (isNextButtonPress) return;
        isNextButtonPress = true;

        GameControl.Instance.tournamentType = 0;

        buttonAct_next();
    }

    public void buttonAct_t2() {
        // The lock check comes before the press flag, so tapping a locked tournament shows its
        // info dialog without blocking later taps.
        if (GameControl.Instance.userData.getCheckpointData(1).isLocked) {
            DCObjectProvider.Instance.startupObject(DCObjectType.switchDlg, new Dictionary<string, string>() { { "message", Localization.Get("prevUnlock1") }, { "info", "yes" } });
            return;
        }
        if (isNextButtonPress) return;
        isNextButtonPress = true;

        GameControl.Instance.tournamentType = 1;

        buttonAct_next();
    }

    public void buttonAct_t3() {
        if(GameControl.Instance.userData.getCheckpointData(2).isLocked) {
            DCObjectProvider.Instance.startupObject(DCObjectType.switchDlg, new Dictionary<string, string>() { { "message", Localization.Get("prevUnlock2") }, { "info", "yes" } });
            return;
        }
        if (isNextButtonPress) return;
        isNextButtonPress = true;

        GameControl.Instance.tournamentType = 2;

        buttonAct_next();
    }

    public void buttonAct_t4() {
        if (GameControl.Instance.userData.getCheckpointData(3).isLocked) {
            DCObjectProvider.Instance.startupObject(DCObjectType.switchDlg, new Dictionary<string, string>() { { "message", Localization.Get("prevUnlock3") }, { "info", "yes" } });
            return;
        }
        if (isNextButtonPress) return;
        isNextButtonPress = true;

        GameControl.Instance.tournamentType = 3;

        buttonAct_next();
    }

    /// <summary>
    /// Has no guard of its own; the buttons that call it set isNextButtonPress first.
    /// </summary>
    public void buttonAct_next() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact += nextStep;
        DCObjectProvider.Instance.startupObject(DCObjectType.loading);
    }

    public void nextStep() {
        DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
        loading.OnActionImpact -= nextStep;
        DCObjectProvider.Instance.quitObject(DCObjectType.loading);
        GameControl.Instance.nextStep(DCGameStep.tournamentIntro);

        quit();
    }

    /// <summary>
    /// The restart buttons open the revive menu with arguments 0 to 3.
    /// </summary>
    public void button_restart0() {
        UIMenuControl.popMenu(DCObjectType.reviveMenu, 0);
    }

    public void button_restart1() {
        UIMenuControl.popMenu(DCObjectType.reviveMenu, 1);
    }

    public void button_restart2() {
        UIMenuControl.popMenu(DCObjectType.reviveMenu, 2);
    }

    public void button_restart3() {
        UIMenuControl.popMenu(DCObjectType.reviveMenu, 3);
    }
}

/// <summary>
/// Runs the purchase confirmation dialog for one shop item. startup loads the item by id and fills
/// in the icon, price and name. Buying either spends in-game currency at once or, for the four
/// bucks packs, waits for an in-app purchase confirmation before applying the item's effect.
/// </summary>
public class ShopConfirmControl : DCAnimSimpleObject {
    public UILabel itemNameLabel;
    public UILabel itemCostLabel;
    public UILabel cautionLabel;
	public GameObject iconAnchor;
    public GameObject saleMark;

    ItemData itemData;

    string id;

    static Dictionary<string, int> ci;

    /// <summary>
    /// base.startup runs before validation. A missing id or an unknown item closes the dialog right
    /// away.
    /// </summary>
    public override void startup(object arg) {
        base.startup();

        cautionLabel.text = Localization.Get("cautionDesc");

        id = arg as string;
        if (string.IsNullOrEmpty(id)) {
            quit();
            return;
        }

        itemData = GameControl.Instance.getItemData(id);
        if (itemData == null) {
            quit();
            return;
        }

        updateItemTable();
    }
    
    public void updateItemTable() {
        // icon
        foreach (Transform old in iconAnchor.transform)
            Destroy(old.gameObject);
        GameObject fab = DCResourceManager.getObject(itemData.referencePath);
        GameObject go = Instantiate(fab) as GameObject;
        go.transform.parent = iconAnchor.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        // cost
        if (itemData.isSale && GameControl.Instance.isSale()) {
            saleMark.SetActive(true);
            itemCostLabel.text = itemData.itemCost.getSaledCostString(30f, true);
        }
        else {
            saleMark.SetActive(false);
            itemCostLabel.text = itemData.itemCost.getCostString();
        }
        
        // name
        itemNameLabel.text = Localization.Get(itemData.itemName);
    }

    void itemOK() {
        // If the cost cannot be paid, nothing is applied and the dialog stays open.
        if (!GameControl.Instance.consumeCostOfItem(itemData))
            return;

        switch (itemData.effectType) {
            case ItemData.EffectType.bucksIncrease:
                GameControl.Instance.userData.BucksNum += itemData.EffectMagnitude;
                AnalyticsAndroid.EvenTracking("Shop", "Bucks", itemData.EffectMagnitude.ToString());
                break;
            case ItemData.EffectType.coinIncrease:
                GameControl.Instance.userData.CoinNum += itemData.EffectMagnitude;
                AnalyticsAndroid.EvenTracking("Shop", "Coin", itemData.EffectMagnitude.ToString());
                break;
            // Purchased items are recorded, then equipped in the slot keyed by
            // DCUtility.getPreFixOfNumberdString applied to the id.
            case ItemData.EffectType.itemGet:
                GameControl.Instance.userData.enterPurchasedItem(id);
                GameControl.Instance.userData.equipItem(DCUtility.getPreFixOfNumberdString(id), id);
                AnalyticsAndroid.EvenTracking("Shop", "Item", id);
                break;
        }
        GameControl.Instance.saveUserData();

        // Restarting the shop refreshes its contents after the purchase, before this dialog
        // closes.
        DCObjectProvider.Instance.startupObjectForced(DCObjectType.shop);
        quit();

    }

    void itemConfirm(string inAppMsg) {
        Debug.Log("itemConfirm");
        // Unsubscribing first means each in-app confirmation applies the item once.
        IAPManager.OnInAppOK -= itemConfirm;
        itemOK();
    }

    public void buttonAct_buy() {
        // Bucks packs BK01 to BK04 are paid through in-app purchase with lowercase product ids,
        // and itemOK runs only when the purchase reports success. Other bucks ids do nothing, and
        // every other item is paid directly through itemOK.
        if (itemData.effectType == ItemData.EffectType.bucksIncrease) {
            switch (id) {
                case "BK01":
                    IAPManager.OnInAppOK += itemConfirm;
                    IAPAndroid.buyItem("bk01");
                    break;
                case "BK02":
                    IAPManager.OnInAppOK += itemConfirm;
                    IAPAndroid.buyItem("bk02");
                    break;
                case "BK03":
                    IAPManager.OnInAppOK += itemConfirm;
                    IAPAndroid.buyItem("bk03");
                    break;
                case "BK04":
                    IAPManager.OnInAppOK += itemConfirm;
                    IAPAndroid.buyItem("bk04");
                    break;
            }
            return;
        }
        itemOK();
    }

    public void buttonAct_cancel() {
        quit();
    }
}
