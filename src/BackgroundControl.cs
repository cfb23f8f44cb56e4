using UnityEngine;

/// <summary>
/// background display...
/// ver 1.0.0
/// </summary>
public class BackgroundControl : DCAnimSimpleObject {


    /// <summary>
    /// title display object
    /// </summary>
    public GameObject titleObj;
	
	

    /// <summary>
    /// winner BG
    /// </summary>
    public GameObject winnerBG;

    /// <summary>
    /// main background map
    /// </summary>
    public GameObject bg;


    public override void startup(object arg)
    {
        // arg must be a boxed bool. When it is true the title is hidden after startup shows it.
        bool isPlayStory = (bool)arg;
        startup();

       
        hideTitle(isPlayStory);

    }

    /// <summary>
    /// object start event
    /// </summary>
    public override void startup()
    {
        titleObj.SetActive(true);

        base.startup();
                
        // The winner background shows only during seasonResult. Otherwise the main map shows, so
        // exactly one of the two is active.
        winnerBG.SetActive(GameControl.Instance.gameStep == DCGameStep.seasonResult ? true : false);
        bg.SetActive(GameControl.Instance.gameStep == DCGameStep.seasonResult ? false : true);
       

    }

	
    
    /// <summary>
    /// hide title
    /// </summary>
    /// <param name="hide"></param>
    public void hideTitle(bool hide)
    {
        titleObj.SetActive(!hide);
    }
}
