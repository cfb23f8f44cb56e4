/*
 * Runs the options menu. It marks the app state as option while open and mirrors the user's
 * settings into labels and a sensitivity slider. Each button flips one setting in UserData, then
 * redraws through updateOptionData. Changes stay in memory until close saves the user data and
 * leaves the menu.
 */
using UnityEngine;

public class OptionControl : DCAnimSimpleObject {

	public UISlider sensitiveSlider;
	public UILabel languageLabel, soundLabel, musicLabel, sensitiveLabel, controlLabel;
	public UIButton musicVolBtn;
	
	private UserData ud;
	

	// Use this for initialization
	public override void startup () {
		AppControl.Instance.stateFlag = "option";
		ud = GameControl.Instance.userData;
		base.startup();
		updateOptionData();
	}

	public override void quit ()
	{
		AppControl.Instance.stateFlag = string.Empty;
		base.quit ();
	}

	
	public void updateOptionData()
	{
		// Maps sensitivity in -1..1 onto the slider's 0..1: -1 gives 0, 0 gives 0.5, 1 gives 1.
		sensitiveSlider.value = (ud.controlSensitive + 1.0f) / 2;
		controlLabel.text = string.Format("{0} : {1}", Localization.Get("control"), (ud.controlType == DCControlType.screenControl) ? Localization.Get("dragScreen") : Localization.Get("tilt"));
		languageLabel.text = string.Format("{0} : {1}", Localization.Get("language"), ud.LanguageName);
		soundLabel.text = string.Format("{0} : {1}", Localization.Get("sound"), (ud.enableSound) ? Localization.Get("on") : Localization.Get("off"));
		musicLabel.text = string.Format("{0} : {1}", Localization.Get("bgm"), (ud.enableMusic) ? Localization.Get("on") : Localization.Get("off"));

		// The music button is enabled only while sound is on.
		musicVolBtn.isEnabled = ud.enableSound;
	}
	
	
	public void updateSensitive()
	{
		// Inverse of the updateOptionData mapping; the label shows a percent, e.g. slider 0.75
		// gives 0.5 and shows 50.
		ud.controlSensitive = sensitiveSlider.value * 2.0f - 1.0f;
		sensitiveLabel.text = (ud.controlSensitive * 100).ToString("0");
	}
	
	public void buttonAct_help()
	{
		UIMenuControl.popMenu(DCObjectType.help, null);
	}
	
	public void buttonAct_language()
	{
		// Any language name other than these two spellings of English switches to English.
		if( ud.languageName == "english"|| ud.languageName == "English" )
			ud.languageName = "Korean";
		else
			ud.languageName = "English";
		
		Localization.language = ud.languageName;
		
		updateOptionData();
	}
	
	public void buttonAct_sound()
	{
		ud.enableSound = !ud.enableSound;
		// Sound is a global mute through AudioListener.volume, so it affects all audio, music
		// included.
		AudioListener.volume = (ud.enableSound) ? 1 : 0;
		updateOptionData();
	}

	public void buttonAct_bgm()
	{
		ud.enableMusic = !ud.enableMusic;
		GameControl.Instance.musicVolChange((ud.enableMusic) ? 1 : 0);
		updateOptionData();
	}
	
	public void buttonAct_close()
	{
		GameControl.Instance.saveUserData();
		UIMenuControl.outMenu();
	}
	
	public void buttonAct_control()
	{
		if(ud.controlType == DCControlType.screenControl)
		{
			ud.controlType = DCControlType.accelControl;
		}else{
			ud.controlType = DCControlType.screenControl;
		}
		updateOptionData();
	}
	
}
