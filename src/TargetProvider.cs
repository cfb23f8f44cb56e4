/*
 * Runs as a single persistent object that builds the list of target gens for the current
 * tournament and stage and drives them every frame. startup reads the game, user and checkpoint
 * data, picks gens through StageDataContainer and TargetGenContainer, and initializes them; Update
 * then calls updateGen on each gen while the state is active. The provider also passes global
 * commands such as clear, pause, resume and splash damage to every gen, and relays entity-end and
 * gen-end notices from one gen to all gens. The averaging methods report bull's-eye ratio and fire
 * speed over started primary entities.
 */
using System.Collections.Generic;

using UnityEngine;

public class TargetProvider : DCAnimSimpleObject {
	
	public enum TargetProviderState {
		ready,
		active,
	}
	private static TargetProvider instance;
	public TargetProviderState tpState;
	
	private List<TargetSet> targetSetList;
	private List<TargetGen> targetGenList;
	
	private float currentTime;
	private float speed;
	
	private GameControl gc;
	private GameData gd;
	private UserData ud;
	
	/// <summary>
	/// When none exists, the getter creates a new GameObject with the component, so it returns a
	/// component even before one is placed in the scene.
	/// </summary>
	public static TargetProvider Instance {
		get {
			if ( instance == null ) {
				Debug.LogWarning("No singleton exists! Creating new one."); 
				GameObject tpObj = new GameObject("TargetProvider");
				instance = tpObj.AddComponent<TargetProvider>();
			}
			return instance;
        }
	}
	
	void Awake() {
        if ( instance == null ) {
            instance = this;
            DontDestroyOnLoad( gameObject );
        }
        else if( instance != this ) {
            Debug.LogWarning("A singleton already exists! Destroying new one."); 
            // Destroy(this) removes only the duplicate component, not its GameObject.
            Destroy( this );
        }
	}
	
	public override void startup() {
		gc = GameControl.Instance;
		ud = GameControl.Instance.userData;
		gd = GameControl.Instance.gameData;
		
		speed = 1;
		
		currentTime = 0;
		initTargetGen();
		base.startup();
		
		tpState = TargetProviderState.active;
	}
	
	//이 부분에서 stage에 속한 target들을 정하는 코드가 나옴. 
	//init TargetSet
	private void initTargetSet() {
		int stageNum = ud.LastStage;
		
		string setMarkupString = StageDataContainer.getTargetSetMarkupString( stageNum );
		
		Debug.Log("stage "+ stageNum + " / "+ setMarkupString );
		Debug.Log("---> " + DCUtility.parseMarkupStringToCodeString(setMarkupString ) );
		
		if ( targetSetList == null ) targetSetList = new List<TargetSet>();
		
		CheckPointData checkPointData = GameControl.Instance.userData.getCheckpointData( GameControl.Instance.tournamentType );
		
		targetSetList = TargetSetContainer.getTargetSetList( setMarkupString, ( checkPointData.RoundsNum+1 ).ToString() );
		
		for ( int i = 0; i < targetSetList.Count; ++i ) {
			targetSetList[i].init();
		}
	}
	
	public override void quit() {
		tpState = TargetProviderState.ready;
		base.quit();
	}
	
	
	//init TargetGen
	private void initTargetGen() {
		int tournamentType = GameControl.Instance.tournamentType;
		// The stage number here is the checkpoint's SeasonNum, not ud.LastStage, and the
		// tournament category name filters StageData entries by tag.
		int stageNum = ud.getCheckpointData( tournamentType ).SeasonNum;
		
		string categoryName = null;
		// Tournament types 0 to 3 map to named categories; any other value uses "practice".
		switch ( tournamentType ) {
			case 0: categoryName="rookie";		break;
			case 1: categoryName="senior";		break;
			case 2: categoryName="amature";		break;
			case 3: categoryName="national";	break;
			default: categoryName="practice";   break;
		}
		
		string setMarkupString = StageDataContainer.getTargetSetMarkupString( stageNum, categoryName );

		
		if ( targetGenList == null ) targetGenList = new List<TargetGen>();
		
		CheckPointData checkPointData = GameControl.Instance.userData.getCheckpointData( GameControl.Instance.tournamentType );
		
		// The round number plus one is passed as a suffix, so a gen whose ID is the code followed
		// by that number is preferred over the plain code; round 0 looks for "A1" before "A".
		targetGenList = TargetGenContainer.getTargetGenList( setMarkupString, ( checkPointData.RoundsNum+1 ).ToString() );
		
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].init();
		}
	}
	
	//update target set
	private void updateTargetSet() {
		currentTime += Time.smoothDeltaTime * speed;
		for ( int i = 0; i < targetSetList.Count; ++i ) {
			targetSetList[i].updateTargetSet( currentTime );
		}
	}
	private void updateTargetGen() {
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].updateGen();
		}
		
	}
	
	
	//add other tgen
	public void addNewTargetGen( string tID ) {
		TargetGen tatgetGen = TargetGenContainer.getTatgetGen( tID );
		if ( tatgetGen != null ) {
			tatgetGen.init();
			targetGenList.Add( tatgetGen );
		}
	}
	
	public void clearAllTarget() {
        if ( targetGenList != null ) {
            for ( int i = 0; i < targetGenList.Count; ++i ) {
                targetGenList[i].clearAllTarget();
            }
        }
	}
	
	public void clearDownAllTarget() {
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].clearDownAllTarget();
		}
	}
	
	public void pauseAllTarget() {
		speed = 0;
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].pauseAllTarget();
		}
	}
	
	public void resumeAllTarget() {
		speed = 1;
		
		if ( targetGenList == null ) {
			return;
		}
		
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].resumeAllTarget();
		}
	}
	
	public void splashDamage( TargetControl source, float range, float damage ) {
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].splashDamage( source, range, damage );
		}
	}
	
	/// <summary>
	/// The notice goes to every gen because any gen may have pairs waiting on this entity.
	/// </summary>
	public void targetEntityEnd( TargetGenEntity te ) {
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].targetEntityEndFromProvider( te );
		}
	}
	
	/// <summary>
	/// For each started primary entity the whole gen is broken, so a gen with several such pairs
	/// gets breakAllTarget once per pair.
	/// </summary>
	public void allPrimaryTargetClear() {
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			TargetGen tg = targetGenList[i];
			
			for ( int j = 0; j < tg.genPair.Length; ++j ) {
				if ( tg.genPair[ j ].genEntity.isStarted == false ) continue;
				if ( tg.genPair[ j ].genEntity.isPrimaryTarget == false ) continue;
				
				tg.breakAllTarget();
			}
		}
	}
	
	/// <summary>
	/// Averages bullsEyeRatio over started primary entities; two entities at 0.5 and 1.0 give 0.75,
	/// and none gives 0.
	/// </summary>
	public float getBullsEyeRatio() {
		float retRatio = 0;
		int ok = 0;
		
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			TargetGen tg = targetGenList[i];
			
			for ( int j = 0; j < tg.genPair.Length; ++j ) {
				if ( tg.genPair[ j ].genEntity.isStarted == false ) continue;
				if ( tg.genPair[ j ].genEntity.isPrimaryTarget == false ) continue;
				ok++;
				
				retRatio += tg.genPair[ j ].genEntity.bullsEyeRatio;
			}
		}
		
		if ( ok == 0 ) return 0;
		
		return retRatio/ok;
	}

	public float getFireSpeed() {
		float retRatio = 0;
		int ok = 0;
		
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			TargetGen tg = targetGenList[i];

			for ( int j = 0; j < tg.genPair.Length; ++j ) {
				if ( tg.genPair[ j ].genEntity.isStarted == false ) continue;
				if ( tg.genPair[ j ].genEntity.isPrimaryTarget == false ) continue;
				ok++;
				
				retRatio += tg.genPair[ j ].genEntity.fireSpeed;
			}
		}
		
		if ( ok == 0 ) return 0;
		
		return retRatio/ok;
	}
	
	/// <summary>
	/// Every gen, including the one that ended, gets the notice so that pairs waiting on it can be
	/// scheduled.
	/// </summary>
	public void targetGenEnd( TargetGen tg ) {
		for ( int i = 0; i < targetGenList.Count; ++i ) {
			targetGenList[i].targetGenEndFromProvider( tg );
		}
	}
	
	void Update() {
		if ( tpState != TargetProviderState.active ) return;
		updateTargetGen(); 
	}
}
