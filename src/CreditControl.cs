using UnityEngine;
using System.Collections;

/// <summary>
/// Credit control.
/// </summary>
public class CreditControl : DCAnimSimpleObject
{
	public GameObject anchor;
	/// <summary>
	/// The bucks object.
	/// </summary>
	public GameObject bucksObject;

	/// <summary>
	/// The coin object.
	/// </summary>
	public GameObject coinObject;

	/// <summary>
	/// The bucks label.
	/// </summary>
	public UILabel bucksLabel;

	/// <summary>
	/// The coin label.
	/// </summary>
	public UILabel coinLabel;

	/// <summary>
	/// The button coin.
	/// </summary>
	public GameObject btnCoin;

	/// <summary>
	/// The button bucks.
	/// </summary>
	public GameObject btnBucks;

	/// <summary>
	/// The bucks position.
	/// </summary>
	public GameObject[] bucksPos;
	
	/// <summary>
	/// Startup the specified arg.
	/// </summary>
	/// <param name="arg">Argument.</param>
	public override void startup (object arg)
	{
		System.Collections.Hashtable data = arg as System.Collections.Hashtable;

		// A null argument returns before startup, so the credit display is not started and no
		// update handler is attached.
		if(arg == null) return;

		// A missing key counts as show; only the string "no" hides the part.
		if(data.ContainsKey("coin") && (string)data["coin"] == "no")
		{
			coinObject.SetActive(false);
		}
		else
		{
			coinObject.SetActive(true);
		}

		if(data.ContainsKey("bucks") && (string)data["bucks"] == "no")
		{
			bucksObject.SetActive(false);
		}
		else
		{
			bucksObject.SetActive(true);
		}

		if(data.ContainsKey("shopBtn") && (string)data["shopBtn"] == "no")
		{
			// Without shop buttons the bucks display moves to the alternative position 1.
			DCObject.posSelect(bucksObject,bucksPos,1);

			btnCoin.SetActive(false);
			btnBucks.SetActive(false);
		}
		else
		{
			DCObject.posSelect(bucksObject,bucksPos,0);
			btnCoin.SetActive(true);
			btnBucks.SetActive(true);
		}

		if(data.ContainsKey("pos"))
		{
			anchor.transform.position = (Vector3)data["pos"];
		}

		startup ();
	}

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		// update label
		GameControl.Instance.userData.OnCreditUpdate += updateCredit;

		updateCredit();

		base.startup ();
	}

	/// <summary>
	/// 캐쉬 갱신
	/// </summary>
	public void updateCredit()
	{
		bucksLabel.text = GameControl.Instance.userData.BucksNum.ToString();
		coinLabel.text = GameControl.Instance.userData.CoinNum.ToString();
	}

	/// <summary>
	/// バックスを購入ボタンを押したら
	/// </summary>
	public void buttonAct_bucksBuy()
	{
		UIMenuControl.popMenu(DCObjectType.shop, ShopControl.ItemCategory.bucks);
	}

	/// <summary>
	/// コイン購入ボタンを押したら
	/// </summary>
	public void buttonAct_coinBuy()
	{
		UIMenuControl.popMenu(DCObjectType.shop, ShopControl.ItemCategory.coin);
	}
}
