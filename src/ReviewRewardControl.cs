/*
 * Review prompt: cancel increments isGameStart and closes; OK grants 10000 coins once, guarded by
 * the reviewConfirm flag and saved immediately, then opens a fixed store page.
 */
using UnityEngine;

public class ReviewRewardControl : DCAnimSimpleObject {

	public void buttonAct_cancel()
	{	// call from ngui
		GameControl.Instance.isGameStart++;
		this.quit();
	}
	
	public void buttonAct_OK()
	{	// call from ngui
		UserData ud = GameControl.Instance.getUserData();
		if(!ud.isFlagList("reviewConfirm"))
		{	// 최초 리뷰인 경우
			GameControl.Instance.userData.CoinNum += 10000;
			GameControl.Instance.userData.flagList.Add("reviewConfirm");
			GameControl.Instance.saveUserData();
		}
		this.reviewAct();
		this.quit();
	}

	private void reviewAct()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=kr.co.lanvomex.glasscrucher");
	}

}
