/*
 * Shows a yes/no or info-only dialog set up by a string dictionary, filling in defaults for
 * missing keys. Yes and no each send a switchMessage to parentObject with the stored id and then
 * close. OK only closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchDlgControl : DCAnimSimpleObject {
	
	public GameObject[] buttonTab;
	public UILabel mainMessageLabel;
	public UILabel noLabel;
	public UILabel yesLabel;
	
	/// <summary>
	/// Echoed back in every answer so the parent can tell which question was answered. It falls
	/// back to "sw" when no id is given.
	/// </summary>
	private string switchID;
	public override void startup(object arg)
	{
		base.startup(arg);
		Dictionary<string, string> dic = arg as Dictionary<string, string>;
		if (dic.ContainsKey("id")) {
			switchID = dic["id"];
		}
		else {
			switchID = "sw";
		}
		Debug.Log("switchID="+switchID);
		if (dic.ContainsKey("message")) {
			mainMessageLabel.text = dic["message"];
		}
		else {
			mainMessageLabel.text = "Are you sure?";
		}
		
		if (dic.ContainsKey("yes")) {
			yesLabel.text = dic["yes"];
		}
		else {
			yesLabel.text = Localization.Get("yes");
		}
		if (dic.ContainsKey("no")) {
			noLabel.text = dic["no"];
		}
		else {
			noLabel.text = Localization.Get("no");
		}
		
		// Button tab 1 is the info layout, reached from ShopControl.itemUpgrade. Tab 0 holds yes
		// and no.
		if (dic.ContainsKey("info") && dic["info"] == "yes") {
			DCObject.tabSelect(buttonTab, 1);
		}
		else {
			DCObject.tabSelect(buttonTab, 0);	
		}
	}
	
	public void buttonAct_yes()
	{
		// send message.
		parentObject.message(DCMsgType.switchMessage, new Dictionary<string, string>(){{"id", switchID}, {"msg", "yes"}});
		quit();
	}
	
	public void buttonAct_no()
	{
		parentObject.message(DCMsgType.switchMessage, new Dictionary<string, string>(){{"id", switchID}, {"msg", "no"}});
		quit();
	}
	
	public void buttonAct_ok()
	{
		quit();
	}
}
