using UnityEngine;

/// <summary>
/// Count anim control.
/// </summary>
public class CountAnimControl : DCAnimSimpleObject
{
	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		base.startup ();
		DCUtility.soundPop(gameObject,"ready");
	}

	/// <summary>
	/// 동작에서 임펙트 액션
	/// </summary>
	public override void actionImpactAction()
	{
		base.actionImpactAction();
		DCUtility.soundPop(gameObject,"go");
	}

	/// <summary>
	/// アクション終了アクション
	/// </summary>
	public override void actionEndAction ()
	{
		// The play model, aim, bullet UI and main UI start only after the count animation ends, so
		// play cannot begin during the countdown.
		DCObjectProvider.Instance.startupObject(DCObjectType.playModel);
		AimSystem aim = DCObjectProvider.Instance.getObject(DCObjectType.aimSystem) as AimSystem;
		aim.startAim();
		DCObjectProvider.Instance.startupObject(DCObjectType.bulletUI);
		DCObjectProvider.Instance.startupObject(DCObjectType.mainUI);

		base.actionEndAction ();
	}
}
