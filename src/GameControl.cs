using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameControl : DCObject
{
    public enum RunMode {
        staticRun,
        dynamicRun,
    }

    private static GameControl instance;

    public float GameIntroTime = 2f;

    public float musicVolmue = 0f;

    public string userName="player";

    public Font unicodeFont;
    public RunMode runMode = RunMode.staticRun;

    public GameData gameData;
    public UserData userData;

    public RewardData rewardData;
    public MemoryData memoryData;

    public AnimationCurve   oppLevelingCurve;
    public AnimationCurve   oppLevelRoundCurve;

    public string userID;
    
    public ItemData[]   itemData;

    public GunProperty[]    gunProperty;

    public DCCost[]     retrySeasonCost;
    public DCCost[]     retryRoundCost;

    public UpgradeCost[]    seasonRestartCost;

    public DCGameStep	gameStep;

    public int tournamentType;

    public GameObject   camObject;
    public Transform    camMainTitlePoint;
    
    public Transform    gamePlayPoint;
    public Transform    bulletFireDisplayPoint;
    
    public List<OppData>    oppList;
    
    private List<OppData>    passOppList;

    public DCAudioControl   mainTitleBGM;

    public DCLayer layer;

    public int  isGameStart=0;
    
    public ArrowControl currentArrow;

    private bool checkSale = false;
    private System.TimeSpan CurrentDT;
    private System.DateTime BasicDT;
    public static GameControl Instance
    {
        get {
			if(instance == null) {
				Debug.LogWarning("No singleton exists! Creating new one.");
				GameObject go = new GameObject("GameControl");
				instance = go.AddComponent<GameControl>();
			}
			return instance;
		}
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Debug.LogWarning("A singleton already exists! Destroying new one.");
            Destroy(this);
            return;
        }
        
        if (!PlayGameServices.isSignedIn()) {
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        	PlayGameServices.authenticate();
        }
    }
    
	void authenticationSucceededEvent(string param)
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		
		Debug.Log("authenticationSucceededEvent: " + param);

		userID = PlayGameServices.getLocalPlayerInfo().playerId;
		userName = PlayGameServices.getLocalPlayerInfo().name;
		
		Debug.Log("userID="+userID);
		Debug.Log("userName="+userName);
	}
	
    void authenticationFailedEvent(string error)
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		
		Debug.Log("authenticationFailedEvent: " + error);
	}
    
    public override void startup()
    {
		isGameStart = 0;
    	
        base.startup();
        
        StartCoroutine("dailyServerCheck");
        
        #if UNITY_ANDROID
        string publicEncode = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        IAPAndroid.initIAP(publicEncode);
        #endif
        #if UNITY_ANDROID
        AnalyticsAndroid.InitializeTracker("UA-XXXXXXXX-X");
        AnalyticsAndroid.ScreenViewHit("Title View");
        #endif
        
        Debug.Log("PlayGameServices.isSignedIn()="+PlayGameServices.isSignedIn());
        
        if (PlayGameServices.isSignedIn())    
        {
            userID = PlayGameServices.getLocalPlayerInfo().playerId;
            userName = PlayGameServices.getLocalPlayerInfo().name;
        }
		
        layer = new DCLayer();
        
        passOppList = new List<OppData>();
        
        userData = this.getUserData();

        memoryData = new MemoryData( 0, DCUtility.decryptInt(userData.bucksNum), DCUtility.decryptInt(userData.coinNum) ); 

        AudioListener.volume = userData.enableSound ? 1 : 0;
        musicVolmue = userData.enableMusic ? 1 : 0;

        Localization.instance.currentLanguage = userData.languageName;

        gameStep = DCGameStep.titleIntro;

        this.nextStep(gameStep);
    }

    public void musicVolChange(float vol) {
        musicVolmue = vol;
        mainTitleBGM.audio.volume = musicVolmue;
    }

    public void nextStep( DCGameStep gStep )
    {
        Debug.Log( "nextStep <- "+gStep+" -----------------------------");
        switch( gStep )
        {
        	case DCGameStep.titleIntro:
        		mainTitleBGM.startup();
        		this.endPrevStep(gameStep);
                gameStep = DCGameStep.titleIntro;
        		titleIntroStart();
        	break;
        	case DCGameStep.stageStartMsg:
        		this.endPrevStep(gameStep);
                gameStep = DCGameStep.stageStartMsg;
            	startMsgStart();
            break;
            case DCGameStep.selectTournament:
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.selectTournament;
                selectTournamentStart();
            break;
        	case DCGameStep.tournamentIntro:
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.tournamentIntro;
            	tournamentIntroStart();
            break;
        	case DCGameStep.tournamentInfo:
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.tournamentInfo;
            	tournamentInfoStart();
            break;
            case DCGameStep.roundInfo:
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.roundInfo;
                roundInfoStart();
            break;
            case DCGameStep.stagePlay:
            	mainTitleBGM.quit();
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.stagePlay;
            	stagePlayStart();
            break;
            case DCGameStep.instantResult:
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.instantResult;
                instantResultStart();
            break;
            case DCGameStep.stageResult:
                mainTitleBGM.startup();
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.stageResult;
                stageResultStart();
            break;
            case DCGameStep.practiceResult:
                 mainTitleBGM.startup();
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.practiceResult;
                stagePracticeResultStart();
            break;
            case DCGameStep.eliminated:
                mainTitleBGM.startup();
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.eliminated;
                stageEliminatedStart();
            break;
            case DCGameStep.seasonResult:
                this.endPrevStep(gameStep);
                gameStep = DCGameStep.seasonResult;
                seasonResultStart();
            break;
        }

    }


    public void endPrevStep( DCGameStep gStep )
    {
        Debug.Log("endPrevStep <- "+gStep+" -----------------------------");
        switch( gStep )
        {
         case DCGameStep.titleIntro:
                titleIntroEnd();
            break;
            case DCGameStep.stageStartMsg:
                startMsgEnd();
            break;
        case DCGameStep.selectTournament:
            selectTournamentEnd();
            break;
            case DCGameStep.tournamentInfo:
                tournamentInfoEnd();
            break;
            case DCGameStep.tournamentIntro:
                tournamentIntroEnd();
            break;
            case DCGameStep.roundInfo:
                roundInfoEnd();
            break;
            case DCGameStep.stagePlay:
                stagePlayEnd();
            break;
            case DCGameStep.instantResult:
                instantResultEnd();
            break;
            case DCGameStep.stageResult:
                stageResultEnd();
            break;
            case DCGameStep.practiceResult:
                stagePracticeResultEnd();
            break;
            case DCGameStep.eliminated:
                stageEliminatedEnd();
            break;
            case DCGameStep.seasonResult:
                seasonResultEnd();
            break;
        }

    }


    public void   titleIntroStart( )
    {
        camObject.transform.localPosition = Vector3.zero;
        camObject.transform.localEulerAngles = Vector3.zero;
        DCObjectProvider.Instance.quitAllActivedObject();
        DCObjectProvider.Instance.startupObject( DCObjectType.titleMenu );
        DCObjectProvider.Instance.startupObject( DCObjectType.background );

        layer.addObjectType( DCObjectType.titleMenu );
        
        isGameStart++;
        
		if(isGameStart==2){
			if(!userData.isFlagList("reviewConfirm")){
				DCObjectProvider.Instance.startupObject( DCObjectType.reviewReward );
			}
		}
    }

    public void   titleIntroEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }
    
    private void   unlockTournament( )
    {
		for(int i=1 ; i<4 ; i++){
			if(userData.getCheckpointData(i-1).SeasonNum >= 2)
				if(userData.getCheckpointData(i).isLocked)
					userData.getCheckpointData(i).isLocked = false;
		}
    }
    
    public void   selectTournamentStart( )
    {
        this.unlockTournament();
        
        if ( tournamentType >= 0 && tournamentType <= 2 )
            if ( userData.getCheckpointData(tournamentType).SeasonNum >= 2 )
                if ( userData.getCheckpointData(tournamentType+1).isLocked )
                    userData.getCheckpointData(tournamentType+1).isLocked = false;
         
         ( DCObjectProvider.Instance.getObject( DCObjectType.background ) as BackgroundControl ).hideTitle(false);
         DCObjectProvider.Instance.startupObject( DCObjectType.background );

        DCObjectProvider.Instance.startupObject( DCObjectType.selectTournament );
        
        layer.addObjectType( DCObjectType.selectTournament );
        
        DCObjectProvider.Instance.quitObject( DCObjectType.tournamentSimpleInfo );
    }
    
    public void   selectTournamentEnd( )
    {
        DCObjectProvider.Instance.quitObject( DCObjectType.background );

        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }


    public void   tournamentIntroStart( )
    {
        DCObjectProvider.Instance.startupObject( DCObjectType.tournamentIntro );
        DCObjectProvider.Instance.quitObject( DCObjectType.background );
        DCObjectProvider.Instance.quitObject( DCObjectType.tournamentSimpleInfo );
        DCObjectProvider.Instance.startupObject( DCObjectType.bgControl, tournamentType );
    }

    public void   tournamentIntroEnd()
    {
        DCObjectProvider.Instance.quitObject( DCObjectType.tournamentIntro );
    }
    
    public void   tournamentInfoStart( )
    {
        DCObjectProvider.Instance.quitObject( DCObjectType.background );
        DCObjectProvider.Instance.startupObject( DCObjectType.bgControl, tournamentType );
        
        (DCObjectProvider.Instance.getObject( DCObjectType.tournamentSimpleInfo ) as TournamentSimpleInfoControl ).selectAnchorPos(0);
        ( DCObjectProvider.Instance.getObject( DCObjectType.background ) as BackgroundControl ).hideTitle(false);
        
        if ( this.tournamentType != 4 )
             layer.addObjectType( DCObjectType.tournamentInfo );
        else layer.addObjectType( DCObjectType.practiceInfo );

        if ( this.tournamentType != 4 )
             DCObjectProvider.Instance.startupObject( DCObjectType.tournamentInfo );
        else DCObjectProvider.Instance.startupObject( DCObjectType.practiceInfo );
        
        DCObjectProvider.Instance.startupObject( DCObjectType.tournamentSimpleInfo );
    }
    
    public void   tournamentInfoEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }
    
    
    public void   roundInfoStart( )
    {
        DCObjectProvider.Instance.startupObject( DCObjectType.bgControl, tournamentType );
        DCObjectProvider.Instance.quitObject( DCObjectType.background );

        ( DCObjectProvider.Instance.getObject( DCObjectType.tournamentSimpleInfo ) as TournamentSimpleInfoControl ).selectAnchorPos(1);
        ( DCObjectProvider.Instance.getObject( DCObjectType.background ) as BackgroundControl ).hideTitle(true);
        
        
        DCObjectProvider.Instance.startupObject( DCObjectType.roundInfo);
        DCObjectProvider.Instance.startupObject( DCObjectType.tournamentSimpleInfo );
        
        layer.addObjectType( DCObjectType.roundInfo );
    }

    public void   roundInfoEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }


    public void   startMsgStart( )
    {
        DCObjectProvider.Instance.quitObject( DCObjectType.background );
        DCObjectProvider.Instance.quitObject( DCObjectType.tournamentSimpleInfo );
        DCObjectProvider.Instance.startupObject( DCObjectType.countAnim );
		DCObjectProvider.Instance.startupObject( DCObjectType.hintWindow );
        
        iTween.MoveTo( camObject, iTween.Hash("position", gamePlayPoint.position, "time", 1f, "easetype", iTween.EaseType.easeOutSine));
        userData.LastScore = 0;

        gameData.ComboCounter = 0;
		gameData.IsReloadTime = 0;
		gameData.BullsEyeComobo = 0;
		gameData.ScoreMultiply = 1;
		gameData.BulletNum = this.getGunProperty( userData.currentEquip[0] ).bulletLoaders;
      
        this.nextStep(DCGameStep.stagePlay);
    }

    public void   startMsgEnd()
    {
    }

    public void   stageIntro( )
    {
    }

    public void   stagePlayStart( )
    {
		switch(tournamentType)
		{
			case 4:
        		#if UNITY_ANDROID
        		AnalyticsAndroid.ScreenViewHit("Practice View");
				#endif
			break;
			case 0:
        		#if UNITY_ANDROID
        		AnalyticsAndroid.ScreenViewHit("Rookie View");
				#endif
			break;
			case 1:
        		#if UNITY_ANDROID
        		AnalyticsAndroid.ScreenViewHit("Senor View");
				#endif
			break;
			case 2:
        		#if UNITY_ANDROID
        		AnalyticsAndroid.ScreenViewHit("Amature View");
				#endif
			break;
			case 3:
        		#if UNITY_ANDROID
        		AnalyticsAndroid.ScreenViewHit("National View");
				#endif
			break;
		}

        this.oppDataInit();

        DCObjectProvider.Instance.startupObject( DCObjectType.targetProvider );
        DCObjectProvider.Instance.startupObject( DCObjectType.aimSystem );
        DCObjectProvider.Instance.startupObject( DCObjectType.bgControl, tournamentType );
    }

    public void   stagePlayEnd()
    {
        DCObjectProvider.Instance.quitObject( DCObjectType.aimSystem );
        DCObjectProvider.Instance.quitObject( DCObjectType.mainUI );
        DCObjectProvider.Instance.quitObject( DCObjectType.boost2x );
        DCObjectProvider.Instance.quitObject( DCObjectType.bulletUI );
    }


    public void   instantResultStart( )
    {
        DCObjectProvider.Instance.startupObject( DCObjectType.instantRoundResult );
    }

    public void   instantResultEnd()
    {
        DCObjectProvider.Instance.quitObject( DCObjectType.instantRoundResult );
    }


    public void   stageResultStart( )
    {
        camObject.transform.localPosition = Vector3.zero;
        camObject.transform.eulerAngles = Vector3.zero;
        
        DCObjectProvider.Instance.quitAllActivedObject();
        DCObjectProvider.Instance.startupObject( DCObjectType.background, true );
        DCObjectProvider.Instance.startupObject( DCObjectType.tournamentSimpleInfo, 1 );
        
        layer.addObjectType( DCObjectType.gameResult);
        DCObjectProvider.Instance.startupObject( DCObjectType.gameResult);
    }
    
    public void   stageEliminatedStart( )
    {
        camObject.transform.localPosition = Vector3.zero;
        camObject.transform.eulerAngles = Vector3.zero;
        
        DCObjectProvider.Instance.quitAllActivedObject();
        DCObjectProvider.Instance.startupObject( DCObjectType.background, true );
        DCObjectProvider.Instance.startupObject( DCObjectType.tournamentSimpleInfo, 1 );
        
        UIMenuControl.popMenu( DCObjectType.eliminated, null );
    }

    public void   stagePracticeResultStart( )
    {
        camObject.transform.localPosition = Vector3.zero;
        camObject.transform.eulerAngles = Vector3.zero;
        
        DCObjectProvider.Instance.quitAllActivedObject();
        DCObjectProvider.Instance.startupObject( DCObjectType.background, true );
        DCObjectProvider.Instance.startupObject( DCObjectType.tournamentSimpleInfo, 1 );
        
        UIMenuControl.popMenu( DCObjectType.practiceResult, null );
    }
    
    
    public void   stageResultEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }

    public void   stageEliminatedEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }
    
    public void   stagePracticeResultEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }
    
    public void   seasonResultStart( )
    {
        if ( tournamentType >= 0 && tournamentType <= 2 )
            if ( userData.getCheckpointData(tournamentType).SeasonNum >= 2 )
                if ( userData.getCheckpointData(tournamentType+1).isLocked )
                    userData.getCheckpointData(tournamentType+1).isLocked = false;
        
        DCObjectProvider.Instance.startupObject( DCObjectType.background, true );

        layer.addObjectType( DCObjectType.seasonResult);
        DCObjectProvider.Instance.startupObject( DCObjectType.seasonResult);
    }

    public void   seasonResultEnd()
    {
        layer.quitAllContents();
        layer.removeAllContents();    //remove all window!
    }


    
    public void     oppDataInit( )
    {
        if ( gameData.oppScoreTable == null )
            gameData.oppScoreTable = new List<OppData>();
        gameData.oppScoreTable.Clear();
        
        CheckPointData cpd = this.getCheckPointData();
        int participant = rewardData.roundParticipant[ cpd.RoundsNum ] - 1;
             
        if ( cpd.RoundsNum == 0 || participant != this.passOppList.Count  )
        {
            for ( int i = 0; i < participant; ++i )
            {
                oppList[i].init();
                oppList[i].leveling( cpd.SeasonNum, cpd.RoundsNum );
                gameData.oppScoreTable.Add( oppList[i] );
            }
        }
        else
        {
            Debug.Log("good!<-----------------------------");
            for ( int i = 0; i < this.passOppList.Count; ++i )
            {
                this.passOppList[i].init();
                this.passOppList[i].leveling( cpd.SeasonNum, cpd.RoundsNum );
                
                gameData.oppScoreTable.Add( this.passOppList[i] );
            }
        }
    }

    public List<OppData>    oppDataOrder( OppData meData, bool splitHigRank = true )
    {
       List<OppData>    allData  = new List<OppData>();
       List<OppData>    orderedData  = new List<OppData>();
        
       allData.Add( meData );
       
       for ( int i = 0; i < gameData.oppScoreTable.Count; ++i)
            allData.Add( gameData.oppScoreTable[i] );
       
       while (true)
       {
            OppData big = allData[0];
            int deleteIdx = 0;
            
            for( int i = 1; i < allData.Count; ++i)
                if ( big.score < allData[i].score )
                {
                    big = allData[i];
                    deleteIdx = i;
                }
       
            orderedData.Add( big );
            allData.RemoveAt( deleteIdx );
            
            if ( allData.Count <= 1 )
            {
                orderedData.Add( allData[0] );
                break;
            }
       }
       
       if ( splitHigRank )
       {
            passOppList.Clear();
            CheckPointData cpd = this.getCheckPointData();
            
            for( int i = 0; i < orderedData.Count; ++i)
            {
                if ( i < rewardData.roundClearLine[ cpd.RoundsNum ] && orderedData[i] != meData )
                {
                    this.passOppList.Add( orderedData[i] );
                }
            }
       }
       
       return orderedData;
    }


    public void   targetDown( TargetControl tc )
    {
        TargetData  td = tc.targetData;

        int scoreGain = Mathf.FloorToInt( td.scoreGain );
        int coinGain = Mathf.FloorToInt( td.coinGain );
        
        gameData.Life += td.healthGain;
        
        gameData.Timer = gameData.Timer;
        
        PlayModel pm = DCObjectProvider.Instance.getObject( DCObjectType.playModel) as PlayModel;
        pm.massiveDownCheckReservation = 2;
        pm.ballCountCheckReservation = 2;

        switch( tc.objectType )
        {
            case DCObjectType.item_genarade:
            itemActive_genarade(tc.gameObject);
            break;
            
            case DCObjectType.item_x2:
            itemActive_boost2x(tc.gameObject);
            break;
            
            case DCObjectType.item_speedLoader:
            itemActive_speedLoader(tc.gameObject);
            break;
        }
    }

    public  void    itemActive_genarade( GameObject obj = null )
    {       
        TargetProvider.Instance.allPrimaryTargetClear();

        if ( obj == null )
            return;

        DCUtility.effectPop( DCObjectType.ptc_explosion, obj.transform.position, "explosion" );
    }
    
    public  void    itemActive_speedLoader( GameObject obj = null )
    {
        gameData.AdditionalSpeedloadNum++;
        
        if ( obj == null )
            return;

        DCUtility.effectPop( DCObjectType.ptc_speedLoader, obj.transform.position, "speedloaderUp" );
        DCObjectProvider.Instance.startupObject( DCObjectType.messageSpeedloader );
    }
    
    public  void    itemActive_boost2x( GameObject obj = null )
    {
        DCObjectProvider.Instance.startupObject( DCObjectType.boost2x );
        
        if ( obj == null )
            return;

        DCUtility.effectPop( DCObjectType.ptc_2x, obj.transform.position, "powerup" );
        DCObjectProvider.Instance.startupObject( DCObjectType.messageBoost2x );
    }

    public void splashDamageToAnotherTarget( TargetControl source, float range, float damage )
    {
        TargetProvider tp = DCObjectProvider.Instance.getObject( DCObjectType.targetProvider ) as TargetProvider;

        tp.splashDamage( source, range, damage );
    }
    
    public void   targetAttackPlayer( TargetData td )
    {
        gameData.Life -= td.attackDamage * td.rangeDamage.getCurrentRatio( userData.LastScore );
        ( DCObjectProvider.Instance.getObject(DCObjectType.playModel) as PlayModel ).ballCountToLose();
    }
    
    public  void    cameraFix()
    {
    }
    
    public void     cameraShake()
    {
    }
    
    public void     pauseTarget()
    {
        this.pauseTarget( 5f );
    }
    
    public void     pauseTarget( float timeValue )
    {
        float   prevAnimTime = DCAnimation.getWaitAnimsRemainDuration( gameObject );

        if ( prevAnimTime > timeValue )
            return;

        DCAnimation.removeAnimation( gameObject );

        TargetProvider tp = DCObjectProvider.Instance.getObject( DCObjectType.targetProvider ) as TargetProvider;

        tp.pauseAllTarget();

        DCUtility.soundPop( gameObject, "timeStop" );

        gameData.IsPause = 1;
        DCAnimation.addWaitAnim( gameObject, timeValue, this.resumeTarget );
    }
    
    public  void    resumeTarget()
    {
        TargetProvider tp = DCObjectProvider.Instance.getObject( DCObjectType.targetProvider ) as TargetProvider;

        gameData.IsPause = 0;
        DCUtility.soundPop( gameObject, "timeResume" );

        tp.resumeAllTarget();
    }
    
    public  void    resumeTargetNoSound()
    {
        TargetProvider tp = DCObjectProvider.Instance.getObject( DCObjectType.targetProvider ) as TargetProvider;

        gameData.IsPause = 0;

        tp.resumeAllTarget();
    }
    
    public UserData   getUserData( )
    {
        if ( runMode == RunMode.staticRun )
             return userData;
        else userData = DCFileManager.readFileBody( "userData" ) as UserData;
        
        return userData;
    }

    public void     saveUserData()
    { 
        if ( runMode == RunMode.staticRun )
            return;

        DCFileManager.writeCacheFile( "userData" );
    }

    public CheckPointData    getCheckPointData()
    {
        return this.userData.checkPoint[this.tournamentType];
    }
    
    public void     initAllRoundStage()
    {
        this.getUserData().LastScore = 0;
        
        foreach( CheckPointData   cpd in this.getUserData().checkPoint )
        {
            cpd.RoundsNum = 0;
            cpd.RoundsScore = cpd.Score;
        }
        
        this.saveUserData();
    }

    public TournamentData getTournamentData()
    {
        return this.rewardData.tournamentData[this.tournamentType];
    }

    public ItemData     getItemData( string itemID )
    {
        if ( this.itemData == null )
            return null;
        
        for ( int i = 0; i < this.itemData.Length; ++i )
            if ( this.itemData[i].ID == itemID )
                return this.itemData[i];
                
        return null;
    }
    
    public bool         itemIsPurchaseAvailable( string id )
    {
        ItemData    id2 = this.getItemData( id );
        
        if ( id2 == null )
            return false;
        
        return this.itemIsPurchaseAvailable( id2 );
    }
    
    public bool         itemIsPurchaseAvailable( ItemData id )
    {
        switch ( id.itemCost.costType )
        {
            case DCCostType.bucks:
                if ( this.userData.BucksNum >= getItemCost( id ) ) return true;
            break;
            
            case DCCostType.coin:
                if ( this.userData.CoinNum >= getItemCost( id ) ) return true;
            break;
            
            case DCCostType.cash:
            return true;
            
            default:
            break;
        }
        
        return false;
    }
    
    public float getItemCost( ItemData id )
    {
        if ( isSale() && id.isSale )
        {
            return id.itemCost.Cost * 0.7f;
        }
        
        return id.itemCost.Cost;
    }
    
    public bool         consumeCostOfItem( ItemData id )
    {
        if ( !this.itemIsPurchaseAvailable(id) )
            return false;
        
        switch ( id.itemCost.costType )
        {
            case DCCostType.bucks:
                 this.userData.BucksNum = this.userData.BucksNum - Mathf.FloorToInt( GameControl.Instance.getItemCost(id) );
            break;
            
            case DCCostType.coin:
                 this.userData.CoinNum = this.userData.CoinNum - Mathf.FloorToInt( GameControl.Instance.getItemCost(id) );
            break;
            
            case DCCostType.cash:
            break;
            
            default:
            break;
        }
        
        return true;
    }
    
    public  GunProperty getGunProperty( string gunID )
    {
        if ( this.gunProperty == null )
            return null;

        for ( int i = 0; i < this.gunProperty.Length; ++i )
            if ( this.gunProperty[i].id == gunID )
                return this.gunProperty[i];
                
        return null;
    }

    public  DCCost  getSeasonRetryCost( int tournamentNum )
    {
        int rsCount = this.userData.checkPoint[tournamentNum].RetrySeasonCount;
        
        if ( rsCount >= this.retrySeasonCost.Length )
            rsCount = this.retrySeasonCost.Length - 1;
        
        return this.retrySeasonCost[ rsCount ];
    }

    public void languageSetup(string lanKey)
    {
        switch (lanKey)
        {
            case "한국어":
                Localization.instance.currentLanguage = "korean";
                break;
            case "English":
                Localization.instance.currentLanguage = "english";
                break;
        }
    }
    
    public bool isSale()
    {
        return this.checkSale;
    }
    
    private IEnumerator dailyServerCheck()
    {
        WWW www = new WWW("http://date-server.example/game/date.php");
        yield return www;
        
        if(!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error downloading: " + www.error);
            checkSale = false;
        }
        else
        {
            System.DateTime DT = System.Convert.ToDateTime(www.text);
            saleCheck(DT);
        }
    }
    
    private void saleCheck(System.DateTime DT)
    {
        BasicDT = System.Convert.ToDateTime("11/01/2014");
        CurrentDT = BasicDT - DT;
        
        if(CurrentDT.TotalSeconds > 0)
        {
            checkSale = true;
        }
        else
        {
            checkSale = false;
        }
    }
}
