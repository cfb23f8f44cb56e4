/*
 * Holds inspector-edited target settings and the scheduler that releases groups of targets over
 * time. A TargetGen owns an array of TargetGenPair, each tying a TargetGenEntity to a start rule.
 * init resolves each rule into a start time or a dependency, and each updateGen call activates at
 * most one ready pair. When an entity reports that all its targets ended, the gen forwards that to
 * the provider, which broadcasts it to every gen so that pairs waiting on that entity or gen get a
 * real start time. Once end notices match the pair count, the gen either reports its own end or
 * restarts itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

[Serializable]
public class TargetData {
	public TargetType targetType;
	
	public int birdCount = 1;
	
	public float health = 1;
	[Range(0, 10)] public float speed = 0.5f; //0~10 //둘 다 타겟으로 옮겨져서 stage data와는 상관없슴  =_=;;

	public List<iTweenPathExtand> pathObject;
	

	//polish data
	[Range(0, 400)] public float splashRange;
	[Range(0, 10)] public float splashDamage;
	[Range(-1, 1)] public float healthGain = .1f;
	
	public int scoreGain = 10;
	public int coinGain;
	public int ballGain;
	
	public int ballAttack; 
	public float attackTime;
	[Range(0, 1)] public float attackDamage;
	
	
	
	
	
	public DCRangeValue rangeScale = new DCRangeValue( 100, 100, 100, 100, 0,0 );
	public DCRangeValue rangeHealth = new DCRangeValue( 100, 100, 100, 100, 0,0 );
	public DCRangeValue rangeScore = new DCRangeValue( 100, 100, 100, 100, 0,0 );
	public DCRangeValue rangeCoin = new DCRangeValue( 100, 100, 100, 100, 0,0 );
	public DCRangeValue rangeDamage = new DCRangeValue( 100, 100, 100, 100, 0, 0 );
	public DCRangeValue rangeSpeed = new DCRangeValue( 100, 100, 100, 100, 0, 0 );
	
	public string downSoundName;
	public string hitSoundName;
	
	public string attackSoundName;
}

[Serializable]
public class TargetGenPair {
    /// <summary>
    /// Runtime state is not serialized and is rebuilt by TargetGen.init.
    /// </summary>
    [NonSerialized]
    private bool isActived;
    
    public StartType startType;
    public int optSpecEntityNum;
    public string optSpecGenName;
    
    [NonSerialized]
    private TargetGen specGen;
    
    [NonSerialized]
    private TargetGenEntity specEntity;
    
    public float startTime;
    
    [NonSerialized]
    private float realStartTime;
    
    public TargetGenEntity genEntity;
    
    public bool IsActived {
    	get { return isActived; }
    	set { isActived = value; }
    }
    
    public float RealStartTime {
    	get { return realStartTime; }
    	set { realStartTime = value; }
    }
    
    public TargetGen SpecGen {
    	get { return specGen; }
    	set { specGen = value; }
    }
    
    public TargetGenEntity SpecEntity {
    	get { return specEntity; }
    	set { specEntity = value; }
    }
}

[Serializable]
public class TargetGen {

    public string genID;
    public bool repeatable;
    
    public TargetGenPair[] genPair;
    
    private bool isPause;
    
    private float currentTimer;
    private float nextWaitTime;
    
    private bool isAlive;
    
    private int targetEntityEndCount;
    
    public event DCHandler.HandlerArg onTargetGenEnd;
    
    public event DCHandler.HandlerArg OnTargetGenEnd {
        add {
            if ( onTargetGenEnd == null || !onTargetGenEnd.GetInvocationList().Contains(value) ) {
                onTargetGenEnd += value;
            }
        }
        remove { onTargetGenEnd -= value; }
    }
    
    public void init() {
        
    	// Every entity is disabled and every pair marked inactive before scheduling, so a
    	// repeatable gen restarted from targetEntityEndToProvider begins from scratch.
    	foreach ( TargetGenPair tgp in genPair ) {
    		tgp.IsActived = false;
    		tgp.genEntity.disableEntity();
    	}
    	
        currentTimer = 0;
        
        targetEntityEndCount = 0;
        
        isAlive = true;
        
        for ( int i = 0; i < genPair.Length; ++i ) {
        	if ( genPair[i].startType == StartType.SinceFromStart ) {
        		genPair[i].RealStartTime  = genPair[i].startTime;
        	}
        	else {
        		// Dependent pairs get a RealStartTime of 100000, so getNowReadyPair picks them
        		// only after an end notice rewrites it or the timer passes that value.
        		genPair[i].RealStartTime  = 100000;
        		
        		switch(genPair[i].startType) {
        			case StartType.SinceFromPrevEntityEnd: 
        				genPair[i].SpecEntity = null;
        				// For the first pair there is no previous entity, so SpecEntity stays
        				// null.
        				if ( i != 0 ) {
        					genPair[i].SpecEntity = genPair[i-1].genEntity;
        				}
        				break;
        			case StartType.SinceFromSpecEntityEnd: 
        				genPair[i].SpecEntity = null;
        				// optSpecEntityNum is an index into genPair and must be in range.
        				genPair[i].SpecEntity = genPair[ genPair[i].optSpecEntityNum ].genEntity;
        				break;
        			case StartType.SinceFromSpecGen:
        				// The gen is looked up by name in the container's static dictionary and is
        				// null if no gen with that ID is registered.
        				genPair[i].SpecGen = TargetGenContainer.getTatgetGen( genPair[i].optSpecGenName );
        				break;
        		}
        	}
        }
        
    }
    
    /// <summary>
    /// Returns the first inactive pair in array order whose start time is strictly below nowTime;
    /// updateGen calls it once per call, so several ready pairs start on successive frames.
    /// </summary>
    public TargetGenPair getNowReadyPair( float nowTime ) {
        for ( int i = 0; i < genPair.Length; ++i ) {
        	if ( genPair[i].IsActived == false && genPair[i].RealStartTime < nowTime ) { 
        		return genPair[i];
        	} 
        }
        
        return null;
    }
    
    public void updateGen() {
        // Activated entities keep updating even after isAlive is false; otherTargetGen pairs are
        // skipped because their targets belong to another gen that the provider updates.
        for ( int i = 0; i < genPair.Length; ++i ) {
        	if ( genPair[i].IsActived == false ) continue;
        	if ( genPair[i].genEntity.genType == TargetGenType.otherTargetGen ) continue;
        	
        	genPair[i].genEntity.updateEntity();
        }
        
        if ( isAlive == false ) {
            return;
        }
        
		currentTimer += ( isPause ? 0:Time.deltaTime );
        
        TargetGenPair nowPair = getNowReadyPair( currentTimer );
        if ( nowPair != null ) {
        	
        	// An otherTargetGen pair spawns nothing itself: it hands the named gen to the provider
        	// and only resets its own data.
        	if ( nowPair.genEntity.genType == TargetGenType.otherTargetGen ) {
        		TargetProvider.Instance.addNewTargetGen( nowPair.genEntity.optOtherTargetGenID );
        		nowPair.genEntity.dataInit();
        	}
        	else {
        		nowPair.genEntity.init(); //얘네들이 끝났을 때 event 처리를 해줘야한다.
        	}
        	
        	nowPair.IsActived = true;
        	
        	// Each activation subscribes once; the handler unsubscribes itself when the entity
        	// ends.
        	nowPair.genEntity.OnAllTargetEnd += targetEntityEndToProvider;
        	
        	int endCount = 0;
        	for ( int i = 0; i < genPair.Length; ++i ) {
        		if ( genPair[i].IsActived ) endCount++;
        	}
        	
        	// When every pair is active, the gen stops advancing its timer and stops scheduling.
        	if ( endCount == genPair.Length ) {
        	 	isAlive = false;
        	}
        }
        
    } 
    
    //이벤트 처리.
    public void clearAllTarget() { //event가 발생한 경우
    	for ( int i = 0; i < genPair.Length; ++i ) {
    		if ( genPair[i].IsActived == false ) continue;
    		
    		genPair[i].genEntity.clearAllTarget();
    	}
        isAlive = false;
    }
    
    public void clearDownAllTarget(bool isClearDown = true) {
    	for ( int i = 0; i < genPair.Length; ++i ) {
    		if ( genPair[i].IsActived == false ) continue;
    		
    		genPair[i].genEntity.downAllTarget( isClearDown );
    	}
    }
    
    public void breakAllTarget() {
    	for ( int i = 0; i < genPair.Length; ++i ) {
    		if ( genPair[i].IsActived == false ) continue;
    		
    		genPair[i].genEntity.breakAllTarget();
    	}
    }
    
    public void pauseAllTarget() {
    	isPause = true;
    	for ( int i = 0; i < genPair.Length; ++i ) {
    		if ( genPair[i].IsActived == false ) continue;
    		
    		genPair[i].genEntity.pauseAllTarget();
    	}
    }
    
    public void resumeAllTarget() {
    	isPause = false;
    	for ( int i = 0; i < genPair.Length; ++i ) {
    		if ( genPair[i].IsActived == false ) continue;
    		genPair[i].genEntity.resumeAllTarget();
    	}
    }
    
    public void splashDamage( TargetControl source, float range, float damage ) {
    	for ( int i = 0; i < genPair.Length; ++i ) {
    		if ( genPair[i].IsActived == false ) continue;
    		genPair[i].genEntity.splashDamage( source, range, damage );
    	}
    }
    
    public void targetEntityEndToProvider( object target, object arg ) {  //타겟 그룹이 죽은 경우 Provider에게 알림
    	(target as TargetGenEntity).OnAllTargetEnd -= targetEntityEndToProvider;
    	TargetProvider tp = DCObjectProvider.Instance.getObject( DCObjectType.targetProvider) as TargetProvider; 
    	
		targetEntityEndCount++;
		
    	//fire dismiss event ( 상위 클래스로 )
    	tp.targetEntityEnd( target as TargetGenEntity );
    	
    	// The count is compared against all pairs, so the gen ends only after one end notice per
    	// pair; a repeatable gen calls init again, which resets the count and the timer.
    	if ( targetEntityEndCount >= genPair.Length ) { 
			if ( !repeatable ) {
    			tp.targetGenEnd( this );
    		} else {
    			init();
    		}
        }
    }
    
    public void targetEntityEndFromProvider( TargetGenEntity te ) {  //다시 Provider로 부터 TargetEntity end를 받아서
    	for ( int i = 0; i < genPair.Length; ++i ) {
			if ( genPair[i].IsActived == false ) { //하지 않았고
				if ( genPair[i].startType == StartType.SinceFromPrevEntityEnd || genPair[i].startType == StartType.SinceFromSpecEntityEnd )  {
					if ( genPair[i].SpecEntity == te ) { //request가 있는것에 대한 처리를 하도록.
						// startTime now acts as a delay after the end: if the entity ends at timer
						// 12 and startTime is 3, the pair starts once the timer passes 15.
						genPair[i].RealStartTime  = currentTimer + genPair[i].startTime;
					}
				}
        	}
		}
    }
    
    public void targetGenEndFromProvider( TargetGen tg ) {
    	for ( int i = 0; i < genPair.Length; ++i ) {
			if ( genPair[i].IsActived == false ) { //하지 않았고
				if ( genPair[i].startType == StartType.SinceFromSpecGen )  {
					if ( genPair[i].SpecGen == tg ) { //request가 있는것에 대한 처리를 하도록.
						genPair[i].RealStartTime  = currentTimer + genPair[i].startTime;
					}
				}
			}
			
			// An active otherTargetGen pair treats the end of the gen it launched as the end of
			// its own entity.
			if ( genPair[i].IsActived && genPair[i].genEntity.genType == TargetGenType.otherTargetGen ) {
				if ( genPair[i].genEntity.optOtherTargetGenID == tg.genID ) {
					targetEntityEndToProvider( genPair[i].genEntity, null );
				}
			}
        }
    }
}
