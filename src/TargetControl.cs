/*
 * Moves one pooled target along a path, tracks its health and turns it into a falling object
 * tagged "down" when it is destroyed. A spawner sets the path with setTargetMoveTable and then
 * calls startup, which resets movement, health and physics; Update then advances the position each
 * frame until health reaches zero or a non-looping path ends. The down and end transitions raise
 * events that the owner subscribes to, and quit raises the disappear event before calling the base
 * quit. The speed field scales all timers, so pause and resume freeze and restart both movement
 * and attacks.
 */
using System;
using UnityEngine;
using System.Linq;

public class TargetControl : DCAnimSimpleObject {
	
	public enum TargetState {
		ready,
		active,
		down,
		end,
		gameClearDown,
	}
	
	protected UserData ud;
	public TargetData targetData;
	
	public int panelGroup;
	
	public event DCHandler.HandlerArg onTargetDown;
	public event DCHandler.HandlerArg onTargetDisappear;
	public event DCHandler.HandlerArg onAttackPlayer;
	
	/// <summary>
	/// The add accessor skips a handler already in the invocation list, so a pooled target that is
	/// re-subscribed on every spawn calls each handler once.
	/// </summary>
	public event DCHandler.HandlerArg OnTargetDown {
		add {
			if ( onTargetDown == null || !onTargetDown.GetInvocationList().Contains(value) ) {
				onTargetDown += value;	
			}
		}
		remove { onTargetDown -= value; }		
	}
		
	public event DCHandler.HandlerArg OnTargetDisappear {
		add {
			if ( onTargetDisappear == null || !onTargetDisappear.GetInvocationList().Contains(value) ) {
				onTargetDisappear += value;	
			}
		}
		remove { onTargetDisappear -= value; }		
	}
		
	public event DCHandler.HandlerArg OnAttackPlayer {
		add {
			if ( onAttackPlayer == null || !onAttackPlayer.GetInvocationList().Contains(value) ) {
				onAttackPlayer += value;	
			}
		}
		remove { onAttackPlayer -= value; }		
	}
	
	private float speed;
	
	protected float currentHealth;
	private float curTime;			//속도 조율을 위한 시간 카운터( 큰 의미는 없음 )
	private float curAttackTime;	//공격 관련 카운터
	protected float curPosition;	//(float0~1) depend on current time
	private float curSpeed;
	
	private bool randomOffset;
	
	private Vector3 offset;			//정해진 path의 offset( TargetGenEntity로 부터 받는다)
	private Vector3 [] pathTable;	//target이 이동하는 path
	private float [] speedTable;	//각각 path에 대한 target의 보정된 speed
	private bool isLoop;			//틀이 닫혔는지 확인( target이 path를 이동 끝내는 경우에 대한 코드 생성을 위해 )
	
	public TargetState targetState;
	
	private string tagBackup;
	
	
	//. setting value 
	public void setRandomOffset( bool isRandom ) {
		randomOffset = isRandom;
	}
	
	public override void startup() {
		ud = GameControl.Instance.userData;
		
		curSpeed = targetData.speed; 		//change speed
		speed = 1; 	//change speed
		
		if ( !string.IsNullOrEmpty( tagBackup ) ) tag = tagBackup;
		collider.enabled = true;
		if ( rigidbody != null ) {
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
		}
		
		initMoveData();
		// The path table must already be set by setTargetMoveTable; the start point is used here,
		// and updateTargetPosition below moves the object to curPosition with the offset.
		transform.position = pathTable[0];

		// Base health is scaled by the ratio that rangeHealth gives for the player's last stage.
		currentHealth = targetData.health * targetData.rangeHealth.getCurrentRatio( ud.LastStage );
		
		targetState = TargetState.active;
		
		UIPanel uiPanel = gameObject.GetComponent<UIPanel>();
		if ( uiPanel != null ) DCPanelDepthSelect.Instance.allocPanel( panelGroup, uiPanel );
		
		updateTargetPosition();
		
		base.startup();
	}
	
    
	private void initMoveData() {
		curTime = 0;
		curAttackTime = 0;
		
		if ( randomOffset ) {
			curPosition = UnityEngine.Random.Range( 0.0f, 1.0f );
		}
		else {
			curPosition = 0;
		}
	}
	
	//setTargetMoveTable(iTweenPathExtand)
	public void setTargetMoveTable( iTweenPathExtand path ) {
		isLoop = path.isClosedPath;
		speedTable = path.getMySpeed();
		pathTable = path.getPathRandomMove();
	}
	
	//setTargetMoveTable(Vector3[], float[])
	public void setTargetMoveTable( Vector3[] _pathTable, float[] _speedTable ) {
		isLoop = ( _pathTable[0] == _pathTable[ _pathTable.Length-1 ] );
		pathTable = _pathTable;
		speedTable = _speedTable;
	}
	
	//setSpeed()
	public void setSpeed( float speed ) {
		targetData.speed = speed;
	}
	
	//setOffset()
	public void setOffset( Vector3 _offset ) {
		offset = _offset;
		
	}
	
	/// <summary>
	/// Blends linearly between the two speed entries around the current position. With four entries
	/// each covers 0.25; at 0.6 the index is 2 and the blend factor is (0.6 - 0.5) / 0.25 = 0.4.
	/// Near the end the index is held at Length - 2, and Mathf.Lerp clamps the factor to 1, so at
	/// 0.9 it returns speedTable[3]. The table needs at least two entries.
	/// </summary>
	private float getCurrentSpeedCorrection( float currentPosition ) {
		float onePieceLength = 1f/speedTable.Length;
		int speedTableIndex = Mathf.FloorToInt( currentPosition / onePieceLength );
		
		if ( (speedTableIndex+1) > (speedTable.Length-1) ) speedTableIndex = speedTable.Length-2;
		
		float startSpeed = speedTable[ speedTableIndex ];
		float endSpeed = speedTable[ speedTableIndex+1 ];
		
		return Mathf.Lerp( startSpeed, endSpeed, (currentPosition - speedTableIndex * onePieceLength) / onePieceLength ); 
	}
	
	public void updateTargetPosition() {
		curTime += Time.smoothDeltaTime * speed;
		curAttackTime += Time.smoothDeltaTime * speed;
		
		// Position advances by elapsed time times base speed, path speed correction and the pause
		// factor.
		curPosition += Time.smoothDeltaTime * curSpeed * getCurrentSpeedCorrection(curPosition) * speed;
		
		// An attackTime of zero disables attacks; otherwise the counter resets each time it passes
		// attackTime.
		if ( (targetData.attackTime != 0) && ( curAttackTime > targetData.attackTime ) ) {
			curAttackTime = 0;
			attackToPlayer();
		}
		
		if ( curPosition >= 1.0f ) {
			if ( isLoop ) curPosition = 0;
			else targetEnd( true ); //의도된 Target End
		}
		
		iTween.PutOnPath(gameObject, pathTable, curPosition, offset);
	}
	
	public virtual void attackToPlayer() {
		if ( onAttackPlayer != null ) onAttackPlayer( this, null );		
	}
	
	public void targetDown() {
		targetDown( false );
	}
	
	//가게 연출에 의해서 깨지기.
	public virtual void breakDown() {
	}
	
	public void targetClearDown() {
		targetDown( true );
	}
	
	public virtual void targetDown( bool isGameClearDown ) {
		//pyhsics setting.
		if ( rigidbody != null ) {
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			
			// The upward kick is given only on the first down, not when a target that has already
			// fallen is downed again.
			if ( targetState != TargetState.down && targetState != TargetState.gameClearDown ) rigidbody.velocity = new Vector3( 0, 2, 0 );
		}
		
		collider.enabled = false;
		
		// The tag is saved only when it is not already "down", so repeated downs keep the real tag
		// for startup to restore.
		if ( tag != "down" ) tagBackup = tag;
		tag = "down";
		
		if ( isGameClearDown ) targetState = TargetState.gameClearDown;
		else {
			if ( onTargetDown != null ) onTargetDown( this, null );
			
        	splashDamageToAnotherTarget();
			
			targetState = TargetState.down;
		}
	}
	
	//타겟 종료를 정한다.
	public virtual void targetEnd( bool isPathOver ) {
		targetState = TargetState.end;
		quit();
	}
	
	//player가 쏴서 맞은 경우
	public virtual void hitByPlayer( float damage ) {
		currentHealth -= ( damage * targetData.rangeDamage.getCurrentRatio( ud.LastStage ) );
		if ( currentHealth < 0 ) currentHealth = 0;
	}

	//splash damage
	public virtual void splashDamage( float damage ) {
		currentHealth -= damage;
		if ( currentHealth < 0 ) currentHealth = 0;
	}
	
	//splash damage to another target
	public void splashDamage( TargetControl source, float range, float damage ) {
		if ( source == this ) return;
		
		Vector2 sourcePos = new Vector2( source.transform.localPosition.x, source.transform.localPosition.y );
		Vector2 currentPos = new Vector2( transform.localPosition.x, transform.localPosition.y );
		
		// Distance uses only the x and y of the local positions, minus this target's sphere
		// radius. A source at (0,0), this target at (30,40) and radius 10 give 40, which a range
		// of 50 reaches. The collider must be a SphereCollider.
		float distance = Vector2.Distance( sourcePos, currentPos ) - ( collider as SphereCollider ).radius;
		
		if ( distance < range ) {
			splashDamage( damage );
		}
	}

	//터진다고 주변에 터져서 주변을 깨주는
	private void splashDamageToAnotherTarget() {
		if ( targetData.splashRange <= 0 ) return;
		GameControl.Instance.splashDamageToAnotherTarget( this, targetData.splashRange, targetData.splashDamage );
	}
	
	public override void quit() { //equal to 'destroy' -_-
		if ( onTargetDisappear != null ) onTargetDisappear( this, null );
		
		base.quit();
	}
	
	
	public virtual bool targetEndAnimIsEnd() {
		return true;
	}

	public virtual void updateToDo() {
		
	}
	
	public virtual void pauseTarget() {
		speed = 0;
	}
	
	public virtual void resumeTarget() {
		speed = 1;
	}
	
	//Target Update.
	void Update() {
		updateToDo();
		
		// Downed targets wait for targetEndAnimIsEnd, which the base class answers true at once,
		// so they end on the next frame.
		if ( targetState == TargetState.down || targetState == TargetState.gameClearDown ) {
			if ( targetEndAnimIsEnd() ) {
				targetEnd( false );
			}
			
			return;
		}
		
		if ( targetState != TargetState.active ) return;
		
		if ( currentHealth <= 0 ) targetDown(); //사망조건
		// Checked again because targetDown changes the state, so a target killed this frame does
		// not move.
		if ( targetState != TargetState.active ) return;
		
		updateTargetPosition();
	}
	
	void Start() { 
		if ( isStarted == false ) gameObject.SetActive(false);
	}
	
	

}

public class TargetPath {
	public iTweenPathExtand path;
}
