/*
 * Shows the equipped gun's remaining rounds as a turning cylinder of bullet icons and runs the
 * reload when they run out. startup picks one of three cylinder layouts from the gun's loader
 * count, lights every bullet and subscribes updateJacket to the game data's bullet-change event,
 * which quit removes. When the count reaches zero, updateJacket schedules reload after a short
 * wait. reload stops aiming, spends a speed loader if one is available and counts bullets back in
 * through addBullet until fullBullet restores the full load and restarts aiming.
 */
using UnityEngine;
using DCTween;

/// <summary>
/// 弾丸UI制御
/// </summary>
public class BulletUIControl : DCAnimSimpleObject
{
	/// <summary>
	/// The jacket object.
	/// </summary>
	public GameObject[] jacketObject;

	/// <summary>
	/// The bullets.
	/// </summary>
	public BulletObject[] bullets;

	/// <summary>
	/// The jacket rot.
	/// </summary>
	private float jacketRot;

	/// <summary>
	/// The bullet max number.
	/// </summary>
	private int bulletMaxNum;

	/// <summary>
	/// The type of the bullet.
	/// </summary>
	private int bulletType;

	/// <summary>
	/// The ud.
	/// </summary>
	private UserData ud;

	/// <summary>
	/// The gp.
	/// </summary>
	private GunProperty gp;

	/// <summary>
	/// The gud.
	/// </summary>
	private GunUpgradeData gud;

	/// <summary>
	/// The reload label object.
	/// </summary>
	public GameObject reloadLabelObject;
	
	/// <summary>
	/// 재사용 탄피 업데이트
	/// </summary>
	public void updateJacket()
	{
		int bn = GameControl.Instance.gameData.BulletNum;
		// Clamps the count so neither loop indexes past the current cylinder's icons.
		bn = bn > bulletMaxNum ? bulletMaxNum : bn;

		for(int i = 0; i < bn; i++)
		{
			bullets[bulletType].bullets[i].SetActive(true);
		}

		for(int i = bn; i < bulletMaxNum; i++)
		{
			bullets[bulletType].bullets[i].SetActive(false);
		}

		if(bn <= 0)
		{ // reload
			DCAnimation.removeAnimation(gameObject);
			// Removing animations first cancels any reload already waiting, so only one is queued;
			// reload rechecks the count when the wait ends.
			DCAnimation.addWaitAnim(gameObject,0.1f,reload);
		}

		// Integer division: with six loaders and two bullets left this gives 60 * 4 = 240 degrees,
		// and an empty cylinder's 360 wraps back to 0.
		jacketRot = 360/bulletMaxNum * (bulletMaxNum - bn);
		jacketRot %= 360;

		iTween.Stop(jacketObject[bulletType]);
		iTween.RotateTo(jacketObject[bulletType],iTween.Hash(
			"z",jacketRot,
			"time",0.2f,
			"easetype",iTween.EaseType.easeInCirc,
			"islocal",true
			));
	}

	/// <summary>
	/// Reload this instance.
	/// </summary>
	private void reload()
	{
		// reload anim
		if(GameControl.Instance.gameData.BulletNum > 0) return;


		AimSystem aim = DCObjectProvider.Instance.getObject(DCObjectType.aimSystem) as AimSystem;
		aim.aimStop();


		// Stays raised until fullBullet sets it back to 0.
		GameControl.Instance.gameData.IsReloadTime ++;

		reloadLabelObject.SetActive(true);
		
		DCAnimation.removeAnimation(gameObject);
		
		// The base speed is divided by the magnitude of the reload cost entry at the current
		// upgrade step; a spent speed loader replaces it with 0.5.
		float reloadSpeed = gp.reloadBasicSpeed / gp.reloadCost[gud.UpgradeStepReloadSpeed].magnitude;

		bool isSp = false;

		// Type 4 draws from the practice speed loader stock and other types from the user's stock;
		// in both, AdditionalSpeedloadNum is spent before the stock.
		if(GameControl.Instance.tournamentType == 4)
		{ // practice
			if(GameControl.Instance.gameData.PracticeSPLoaderNum + 
			   GameControl.Instance.gameData.AdditionalSpeedloadNum > 0)
			{ // practice
				isSp = true;
				if(GameControl.Instance.gameData.AdditionalSpeedloadNum > 0)
				{
					GameControl.Instance.gameData.AdditionalSpeedloadNum -= 1;
				}
				else
				{
					GameControl.Instance.gameData.PracticeSPLoaderNum --;
				}
				reloadSpeed = 0.5f;
			}
		}
		else
		{
			if(GameControl.Instance.userData.SpeedLoaderNum + 
			   GameControl.Instance.gameData.AdditionalSpeedloadNum > 0)
			{ // game
				isSp = true;
				if(GameControl.Instance.gameData.AdditionalSpeedloadNum > 0)
				{
					GameControl.Instance.gameData.AdditionalSpeedloadNum -= 1;
				}
				else
				{
					GameControl.Instance.userData.SpeedLoaderNum --;
				}
				reloadSpeed = 0.5f;
			}
		}

		aim.reloadAnim(reloadSpeed,isSp);

		// addBullet receives each counted value as the new bullet count, and fullBullet runs when
		// the count finishes.
		DCAnimation.addCountAnim (gameObject, 
		                          0,
		                          7,
		                          bulletMaxNum,
		                          reloadSpeed,
		                          addBullet,
		                          fullBullet);
	}
	
	/// <summary>
	/// Additions the bullet.
	/// </summary>
	/// <param name="bulletNum">Bullet number.</param>
	public void addBullet(int bulletNum)
	{
		DCUtility.soundPop(gameObject, "pull");
		GameControl.Instance.gameData.BulletNum = bulletNum;
	}
	
	/// <summary>
	/// Fulls the bullet.
	/// </summary>
	public void fullBullet()
	{

		GameControl.Instance.gameData.IsReloadTime = 0;
		GameControl.Instance.gameData.BulletNum = bulletMaxNum;
		AimSystem aim = DCObjectProvider.Instance.getObject(DCObjectType.aimSystem) as AimSystem;
		// Pairs with aimStop in reload, so aiming resumes only after a full load.
		aim.aimStartFromReload();
		reloadLabelObject.SetActive(false);
	}

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		jacketRot = 0;
		
		base.startup ();

		reloadLabelObject.SetActive(false);
		ud = GameControl.Instance.getUserData();
		gp = GameControl.Instance.getGunProperty(ud.currentEquip[0]);
		gud = ud.getGunUpgradeData(ud.currentEquip[0]);

		// Bullet Obj Change
		bulletMaxNum = gp.bulletLoaders;

		// Seven and eight loader guns use their own cylinder models; every other count uses layout
		// 0, whose icon list must hold at least bulletMaxNum entries.
		switch(bulletMaxNum)
		{
		case 7:
			bulletType = 1;
			jacketObject[0].SetActive(false);
			jacketObject[1].SetActive(true);
			jacketObject[2].SetActive(false);
			break;
		case 8:
			bulletType = 2;
			jacketObject[0].SetActive(false);
			jacketObject[1].SetActive(false);
			jacketObject[2].SetActive(true);
			break;
		default:
			bulletType = 0;
			jacketObject[0].SetActive(true);
			jacketObject[1].SetActive(false);
			jacketObject[2].SetActive(false);
			break;
		}

		for(int i = 0; i < bulletMaxNum; i++)
		{
			bullets[bulletType].bullets[i].SetActive(true);
		}
	
		// startup and quit must stay paired, or a second subscription makes updateJacket run twice
		// per change.
		GameControl.Instance.gameData.OnBulletChange += updateJacket;
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public override void quit ()
	{
		base.quit ();
		
		GameControl.Instance.gameData.OnBulletChange -= updateJacket;
	}
}
