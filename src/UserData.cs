using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;

using System;

using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// user data about game.
/// 유저가 보유한 게임의 전반적 데이터 형식.
/// ver 1.0.0
/// </summary>
[System.Serializable]
public class UserData
{
    /// <summary>
    /// Backing delegate for OnCreditUpdate. It is NonSerialized, so subscribers are never written
    /// into saved data and the list is empty after a load.
    /// </summary>
    [field: System.NonSerialized]
    public event DCHandler.Handler onCreditUpdate;
    /// <summary>
    /// add delegate action when occure credit update.
    /// 크레딧에 변동이 생겼을떄 선언된 메소드 호출
    /// </summary>
    public event DCHandler.Handler OnCreditUpdate
    {
        // Adds a handler only if it is not already in the invocation list, so registering twice
        // still gives one call per credit change.
        add
        {
            //if method was not added yet?
            //만약 이미 추가되지 않은 메소드라면
            if (onCreditUpdate == null || !onCreditUpdate.GetInvocationList().Contains(value))
                onCreditUpdate += value;
        }
        remove
        {
            onCreditUpdate -= value;
        }
    }
    /// <summary>
    /// Backing delegate for OnLastScoreChange, NonSerialized like onCreditUpdate.
    /// </summary>
    [field: System.NonSerialized]
    public event DCHandler.Handler onLastScoreChange;
    /// <summary>
    /// add delegate action when occure last score change.
    /// 라스트 점수에 변동이 생겼을떄 선언된 메소드 호출
    /// </summary>
    public event DCHandler.Handler OnLastScoreChange
    {
        add
        {
            //if method was not added yet?
            //만약 이미 추가되지 않은 메소드라면
            if (onLastScoreChange == null || !onLastScoreChange.GetInvocationList().Contains(value))
                onLastScoreChange += value;
        }
        remove
        {
            onLastScoreChange -= value;
        }
    }
    /// <summary>
    /// Backing delegate for OnSpeedLoaderChange, NonSerialized like onCreditUpdate.
    /// </summary>
    [field: System.NonSerialized]
    public event DCHandler.Handler onSpeedLoaderChange;
    /// <summary>
    /// add delegate action when occure speed loader change.
    /// 스피드로더 개수에 변동이 생겼을떄 선언된 메소드 호출
    /// </summary>
    public event DCHandler.Handler OnSpeedLoaderChange
    {
        add
        {
            //if method was not added yet?
            //만약 이미 추가되지 않은 메소드라면
            if (onSpeedLoaderChange == null || !onSpeedLoaderChange.GetInvocationList().Contains(value))
                onSpeedLoaderChange += value;
        }
        remove
        {
            onSpeedLoaderChange -= value;
        }
    }


    /// <summary>
    /// 리로드 속도를 늘려주는 스피드로더 아이템의 개수
    /// </summary>
    public int SpeedLoaderNum
    {
        get
        {
            return DCUtility.decryptInt(speedLoaderNum);
        }
        set
        {
            // Stores the encrypted form, then notifies. The event fires on every set, even when
            // the value does not change.
            speedLoaderNum = DCUtility.encryptInt(value);
            if (onSpeedLoaderChange != null)
                onSpeedLoaderChange();
        }
    }

    /// <summary>
    /// 베스트 점수
    /// 지금까지 자기가 기록한 최고점수 (대회 미반영)
    /// </summary>
    public int BestScore
    {
        get
        {
            return DCUtility.decryptInt(bestScore);
        }
        set
        {
            bestScore = DCUtility.encryptInt(value);
        }
    }

    /// <summary>
    /// 라스트 점수
    /// 오늘자 대회에서 자신이 얻은 점수. 다음날 0점으로 돌아감.
    /// </summary>
    public int LastScore
    {
        get
        {
            // Checks the decrypted field against the copy kept in memoryData. On a mismatch the
            // field is rewritten from that copy and the copy is returned, so a field edited in
            // memory never reaches the caller.
            if (!GameControl.Instance.memoryData.checkScore(DCUtility.decryptInt(lastScore)))
            {
                Debug.Log("Detected Hacking!");
                lastScore = DCUtility.encryptInt(GameControl.Instance.memoryData.getScore());
                return GameControl.Instance.memoryData.getScore();
            }
            return DCUtility.decryptInt(lastScore);
        }
        set
        {
            #region ###ML
            
            // On a mismatch the assignment is dropped and the field is restored from memoryData,
            // so the new value is lost.
            if (!GameControl.Instance.memoryData.checkScore(DCUtility.decryptInt(lastScore)))
            {
                Debug.Log("Detected Hacking!");
                lastScore = DCUtility.encryptInt(GameControl.Instance.memoryData.getScore());
                return;
            }
            // The memoryData copy must be updated before the field, so the next checkScore call
            // agrees with the new value.
            GameControl.Instance.memoryData.setScore(value);
            #endregion
            lastScore = DCUtility.encryptInt(value);
            // BestScore only ever rises through this path. For example, lastScore 120 with best
            // 100 gives best 120.
            if (value > BestScore)
                BestScore = value;
            if (onLastScoreChange != null)
                onLastScoreChange();
        }
    }

    /// <summary>
    /// Holds the encrypted form during play and the plain value after decryptData. Code should use
    /// the properties, not this field.
    /// </summary>
    public int bestScore;
    public int lastScore;

    /// <summary>
    /// 베스트 스테이지
    /// 스테이지를 어디까지 진행했는지 기록해놓은 값
    /// </summary>
    public int BestStage
    {
        get
        {
            return DCUtility.decryptInt(bestStage);
        }
        set
        {
            bestStage = DCUtility.encryptInt(value);
        }
    }

    /// <summary>
    /// 일일 보상 날짜
    /// 마지막으로 일일 보상을 받은 시간을 기억하는 값
    /// </summary>
    public double DailyRewardDay
    {
        get
        {
            return DCUtility.decryptDouble(dailyRewardDay);
        }
        set
        {
            dailyRewardDay = DCUtility.encryptDouble(value);
        }
    }

    /// <summary>
    /// 라스트 스테이지
    /// 마지막으로 플레이한 스테이지가 뭔지 기억하는 값
    /// </summary>
    public int LastStage
    {
        get
        {
            return DCUtility.decryptInt(lastStage);
        }
        set
        {
            lastStage = DCUtility.encryptInt(value);

            // The same rule as LastScore: BestStage follows the highest LastStage ever assigned.
            if (value > BestStage)
                BestStage = value;
        }
    }
    public int bestStage;
    public int lastStage;

    /// <summary>
    /// 보유한 유료재화
    /// </summary>
    public int BucksNum
    {
        get
        {
            // The same memoryData check as LastScore, using the bucks copy.
            if (!GameControl.Instance.memoryData.checkBucks(DCUtility.decryptInt(bucksNum)))
            {
                Debug.Log("Detected Hacking!");
                bucksNum = DCUtility.encryptInt(GameControl.Instance.memoryData.getBucks());
                return GameControl.Instance.memoryData.getBucks();
            }
            return DCUtility.decryptInt(bucksNum);
        }
        set
        {
            if (!GameControl.Instance.memoryData.checkBucks(DCUtility.decryptInt(bucksNum)))
            {
                Debug.Log("Detected Hacking!");
                bucksNum = DCUtility.encryptInt(GameControl.Instance.memoryData.getBucks());
                return;
            }
            // The memoryData copy is updated before the field so the two stay in step.
            GameControl.Instance.memoryData.setBucks(value);
            bucksNum = DCUtility.encryptInt(value);
            if (onCreditUpdate != null)
                onCreditUpdate();
        }
    }

    /// <summary>
    /// 보유한 무료재화
    /// </summary>
    public int CoinNum
    {
        get
        {
            if (!GameControl.Instance.memoryData.checkCoin(DCUtility.decryptInt(coinNum)))
            {
                Debug.Log("get Detected Hacking!");
                coinNum = DCUtility.encryptInt(GameControl.Instance.memoryData.getCoin());
                return GameControl.Instance.memoryData.getCoin();
            }
            return DCUtility.decryptInt(coinNum);
        }
        set
        {
            if (!GameControl.Instance.memoryData.checkCoin(DCUtility.decryptInt(coinNum)))
            {
                Debug.Log("set Detected Hacking!");
                coinNum = DCUtility.encryptInt(GameControl.Instance.memoryData.getCoin());
                return;
            }
            GameControl.Instance.memoryData.setCoin(value);
            // Both thresholds are checked on every set. Passing 1000000 or 100000000 unlocks the
            // achievement again each time, and repeat unlocks are left to Play Game Services.
            if (value >= 1000000)
            {
                PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COIN_1M", true);
            }

            if (value >= 100000000)
            {
                PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COIN_100M", true);
            }
            coinNum = DCUtility.encryptInt(value);
            if (onCreditUpdate != null)
                onCreditUpdate();

           
        }
    }

    /// <summary>
    /// 개발 언어
    /// 영어,한국어가 지원됨.
    /// </summary>
    public string LanguageName
    {
        get
        {
            // Any stored value other than "Korean", including null, is reset to "English" when
            // read. The getter returns the display name, not the stored key.
            switch (languageName)
            {
                case "Korean": return "한국어";
                default:
                    {
                        languageName = "English";
                        return "English";
                    }
            }
        }
        set
        {
            // Accepts both the stored key and the display name, so a value read from the getter
            // can be assigned back.
            switch (value)
            {
                case "Korean":
                case "한국어":
                    languageName = "Korean";
                    break;
                default:
                    languageName = "English";
                    break;
            }
        }
    }

    // fields---

    public bool enableMusic;            // music enable flag
    public bool enableSound;            // sound enable flag
    public string languageName;         // language name
    public float controlSensitive;      // control sensitive;

    /// <summary>
    /// 플레이어에게 세이브되는 플래그 배열입니다
    /// </summary>
    public List<string> flagList;

    /// <summary>
    /// 조작방식을 지정하는 열거형
    /// </summary>
    public DCControlType controlType;

    public int bucksNum;                                // have bucks
    public int coinNum;                                 // have coin point
    public int speedLoaderNum;                          // have speed loader
    public List<string> purchasedItem;                  // has item list;
    public List<string> currentEquip;                   // current equip item list.
    public List<CheckPointData> checkPoint;             // checkpoint
    public List<GunUpgradeData> gunUpgradeData;         // gun upgrade
    public double dailyRewardDay;   			        // logged world time
    /// <summary>
    /// 실질적인 아이템 획득/소유 여부를 확인하는 메소드
    /// enterPurchasedItem를 호출한 상태가 아이템 소유 상태이다.
    /// </summary>
    /// <param name="id">아이템 아이디</param>
    public void enterPurchasedItem(string id)
    {
        // Creates the list lazily. isPurchasedItem does not do this, so it needs purchasedItem to
        // be non-null.
        if (purchasedItem == null)
            purchasedItem = new List<string>();

        // Skips ids already present, so the list never holds duplicates.
        if (!isPurchasedItem(id))
            purchasedItem.Add(id);
    }

    public bool isPurchasedItem(string id)
    {
        foreach (string compareID in purchasedItem)
            if (compareID == id)
                return true;

        return false;
    }

    

    /// <summary>
    /// 플레이어에게 플래그가 설정된 목록(리스트)이 있는지 검사하여 플레그가 설정되었는지를 기록한 객체를 반환하는 메소드
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool isFlagList(string id)
    {
        if (flagList == null)
            flagList = new List<string>();

        foreach (string compareID in flagList)
            if (compareID == id)
                return true;

        return false;
    }

    /// <summary>
    /// 현재 장비가 되어 있는지를 알려주는 메소드
    /// </summary>
    public bool isEquipItem(string id)
    {
        // search current equip item.
        foreach (string compareID in currentEquip)
            if (compareID == id)
                return true;

        return false;
    }

    /// <summary>
    /// 그룹으로 지정된 장비가 있는지 확인
    /// </summary>
    /// <param name="prefix"></param>
    /// <returns></returns>
    public string getGroupedEquipedItem(string prefix)
    {
        // Matches ids that start with the prefix. For example, "GN" matches "GN03". Returns the
        // first match in list order, or null if there is none.
        foreach (string compareID in currentEquip)
            if (compareID.IndexOf(prefix) == 0)
                return compareID;

        return null;
    }
 

    public void equipItem(string id)
    {
        equipItem(null, id);
    }

    public void equipItem(string groupID, string id)
    {
        // Removes every equipped id that starts with groupID. The index is stepped back after
        // RemoveAt so the element shifted into slot i is not skipped.
        if (groupID != null)
            for (int i=0;i<currentEquip.Count;i++)
                if (currentEquip[i].IndexOf( groupID ) == 0 )
                {
                    currentEquip.RemoveAt(i);
                    i--;
                }

        currentEquip.Add(id);
    }

    /// <summary>
    /// 총기의 업그레이드 데이터를 반환하는 메소드
    /// </summary>
    /// <param name="gunID"></param>
    /// <returns></returns>
    public GunUpgradeData getGunUpgradeData(string gunID)
    {
        if (gunUpgradeData == null)
            gunUpgradeData = new List<GunUpgradeData>();

        // search gunUpgradeData
        for (int i = 0; i < gunUpgradeData.Count; i++)
            if (gunUpgradeData[i].id == gunID)
                return gunUpgradeData[i];

        // if not found, create and return
        GunUpgradeData newGunUpgradeData = new GunUpgradeData(gunID);
        // A record for an unknown gun is created and stored, so asking about a gun has the side
        // effect of adding it to the saved data.
        gunUpgradeData.Add(newGunUpgradeData);
        return newGunUpgradeData;
    }

    /// <summary>
    /// 지정한 총기의 리로드 단계를 반환합니다
    /// </summary>
    /// <param name="gunID"></param>
    /// <returns></returns>
    public int getUpgradeStepReloadSpeed(string gunID)
    {
        // Read-only lookup: returns 0 and adds nothing when the gun has no record.
        if (gunUpgradeData == null)
            return 0;

        // search gunUpgradeData
        for (int i = 0; i < gunUpgradeData.Count; i++)
            if (gunUpgradeData[i].id == gunID)
                return gunUpgradeData[i].UpgradeStepReloadSpeed;

        return 0;
    }

    /// <summary>
    /// 지정한 총기의 불릿 파워단계를 반환합니다
    /// </summary>
    /// <param name="gunID"></param>
    /// <returns></returns>
    public int getUpgradeStepBulletPower(string gunID)
    {
        if (gunUpgradeData == null)
            return 0;

        // search gunUpgradeData
        for (int i = 0; i < gunUpgradeData.Count; i++)
            if (gunUpgradeData[i].id == gunID)
                return gunUpgradeData[i].UpgradeStepBulletPower;

        return 0;
    }

    /// <summary>
    /// 지정된 ID의 총을 리로드 업그레이드 시켜줍니다
    /// </summary>
    /// <param name="gunID"></param>
    public void upgradeReloadSpeed(string gunID)
    {
        GunUpgradeData gunUpgradeData = getGunUpgradeData(gunID);

        // Upgrade steps are capped at 10. Calls beyond that do nothing and give no signal.
        if (gunUpgradeData.UpgradeStepReloadSpeed < 10)
            gunUpgradeData.UpgradeStepReloadSpeed++;
    }

    /// <summary>
    /// 지정된 ID의 총을 불릿 업그레이드 시켜줍니다
    /// </summary>
    /// <param name="gunID"></param>
    public void upgradeBulletPower(string gunID)
    {
        GunUpgradeData gunUpgradeData = getGunUpgradeData(gunID);

        if (gunUpgradeData.UpgradeStepBulletPower < 10)
            gunUpgradeData.UpgradeStepBulletPower++;
    }

    #region 체크포인트 관련

    /// <summary>
    /// 체크포인트 데이터 제공
    /// </summary>
    /// <param name="pTournament">토너먼터 인덱스</param>
    /// <returns></returns>
    public CheckPointData getCheckpointData(int pTournament)
    {
        // The index must be within checkPoint. Out of range throws and does not return null; null
        // is returned only for a stored null slot.
        if (checkPoint[pTournament] != null)
            return checkPoint[pTournament];
        Debug.Log("CheckPoint_" + pTournament + " not found!");
        return null;
    }

    /// <summary>
    /// 체크포인트 저장.
    /// </summary>
    /// <param name="pTournament"></param>
    /// <returns></returns>
    public bool updateCheckPoint(int pTournament, int score)
    {
        CheckPointData tempCheckPointData = getCheckpointData(pTournament);
        if (tempCheckPointData == null)
        {
            Debug.Log("CheckPoint not founds! save failed!");
            return false;
        }

        // The checkpoint is saved only when the score is strictly higher.
        if (tempCheckPointData.Score < score)
        {
            tempCheckPointData.Score = score;
            return true;
        }
        Debug.Log("CheckPoint save failed!");
        return false;
    }

    /// <summary>
    /// 클리어한 최고의 체크포인트 데이터를 머리글 형태로 제공
    /// </summary>
    /// <returns></returns>
    public CheckPointData getLastCheckedpoint()
    {
        // Returns the last non-zero-score entry in list order, or the first entry if none has a
        // score. An empty list throws.
        CheckPointData rt = checkPoint[0];

        // search last Checkpoint...
        foreach (CheckPointData dt in checkPoint)
            if (dt.Score != 0)
                rt = dt;

        return rt;
    }
    #endregion

    /// <summary>
    /// 자신의 저장되는 값들을 키를 이용하여 예방적 암호화를 합니다
    /// 저장시 사용
    /// </summary>
    public void encryptData()
    {
        // Each pass through the setters turns a plain field into its encrypted form. The setters
        // for score, coin and bucks run the memoryData check first, so memoryData must already
        // hold the plain values.
        BestScore = bestScore;
        LastScore = lastScore;
        BestStage = bestStage;
        LastStage = lastStage;
        CoinNum = coinNum;
        BucksNum = bucksNum;
        SpeedLoaderNum = speedLoaderNum;
        foreach (CheckPointData checkPointData in checkPoint)
            checkPointData.encryptData();

    }


    /// <summary>
    /// 자신의 저장되는 값들을 예방 암호화된 정보로 읽습니다
    /// 라오드시 사용
    /// </summary>
    public void decryptData()
    {
        // The reverse of encryptData: after this call the public fields hold plain values. Calling
        // it twice would decrypt already-plain numbers.
        bestScore = BestScore;
        lastScore = LastScore;
        bestStage = BestStage;
        lastStage = LastStage;
        coinNum = CoinNum;
        bucksNum = BucksNum;
        speedLoaderNum = SpeedLoaderNum;
        foreach (CheckPointData checkPointData in checkPoint)
            checkPointData.decryptData();

    }

    
    #region Credit handling
    /// <summary>
    /// 직접 사용하지 않습니다
    /// </summary>
    /// <param name="cost"></param>
    /// <returns></returns>
    public bool isExistCredit(DCCost cost)
    {
        return isExistCredit(cost.costType, (int)cost.Cost);
    }

    /// <summary>
    /// 지정된 크레딧 종류에 필요한 액수만큼 소비될수 있는지를 반환합니다
    /// </summary>
    /// <param name="costType"></param>
    /// <param name="cost"></param>
    /// <returns></returns>
    public bool isExistCredit(DCCostType costType, int cost)
    {
        switch (costType)
        {
            // Cash is paid outside the game credit, so any amount counts as affordable here.
            case DCCostType.cash: // always true
                return true;
            case DCCostType.bucks:
                return BucksNum >= cost ? true : false;
            case DCCostType.coin:
                return CoinNum >= cost ? true : false;
        }
        // An unknown cost type is treated as unaffordable.
        return false;
    }

    /// <summary>
    /// 현재 소지금액으로 지불이 가능한지를 비교하여 가능하다면 실제로 지불을 수행하는 메소드
    /// </summary>
    /// <param name="cost">DCCost</param>
    /// <returns></returns>
    public bool consumeCredit(DCCost cost)
    {
        return consumeCredit((cost.costType), (int)cost.Cost);
    }

    /// <summary>
    /// 지정된 탬들, 지정된 액수를 지불합니다
    /// </summary>
    /// <param name="costType"></param>
    /// <param name="cost"></param>
    /// <returns></returns>
    public bool consumeCredit(DCCostType costType, int cost)
    {
        switch (costType)
        {
            case DCCostType.cash: // always true
                return true;
            // Each read of BucksNum or CoinNum runs the tamper check. A failed check inside the
            // set drops the deduction and still returns true.
            case DCCostType.bucks:
                if (BucksNum < cost)
                    return false;
                else
                    BucksNum -= cost;
                break;
            case DCCostType.coin:
                if (CoinNum < cost)
                    return false;
                else
                    CoinNum -= cost;
                break;
        }
        // An unknown cost type falls through the switch and reports success without charging
        // anything.
        return true;
    }

    #endregion
}
