/*
 * Compact tournament header that shows the localized name, a mark sprite for the tournament type
 * and the season number. It can be placed at one of several anchor positions and plays insert or
 * out animations around the shop.
 */
using UnityEngine;

public class TournamentSimpleInfoControl : DCAnimSimpleObject {
	
	public GameObject anchor;
	public GameObject[] positionList;
	
	public UILabel titleLabel;
	public UILabel seasonNumLabel;
	public UISprite seasonNumGauge;
	
	public string[] markName;
	public UISprite markSprite;
	
    /// <summary>
    /// The argument must be a boxed int index into positionList. The position is applied after
    /// display and the base startup have run.
    /// </summary>
    public override void startup(object arg){
		this.startup();
		int index=(int)arg;
		this.selectAnchorPos(index);
    }
	
    public override void startup(){
		this.display();
		base.startup();
    }
	
	
	public void shiftUI(bool insert){
		// Does nothing while this object is inactive.
		if(!this.gameObject.activeSelf){
			return;
		}
		if(insert){
			this.gameObject.animation.Play("ui-simpleInfo-insertShop");
		}else{
			this.gameObject.animation.Play("ui-simpleInfo-outShop");
		}
	}
	
	public void selectAnchorPos(int n){
		posSelect(this.anchor,this.positionList,n);
	}
	
	/* 情報の表示 */
	private void display(){
		TournamentData tData=GameControl.Instance.getTournamentData();
		CheckPointData cPointData=GameControl.Instance.getCheckPointData();
		
		titleLabel.text=Localization.Get(tData.name);

		this.markSprite.spriteName=this.markName[GameControl.Instance.tournamentType];
		this.markSprite.MakePixelPerfect();
		
		// Type 4 has no season number and gets an empty label, in line with the season panel being
		// hidden in the intro.
		if(GameControl.Instance.tournamentType!=4){
			seasonNumLabel.text=Localization.Get("season")+" [ffee55]"+cPointData.SeasonNum+"[-]";
		}else{
			seasonNumLabel.text="";
		}				
	}
		
}
