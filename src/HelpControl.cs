using UnityEngine;

/// <summary>
/// Help control.
///Helpコントローラー
/// </summary>
public class HelpControl : UIMenuControl
{
	/// <summary>
	/// The current page number.
	/// </summary>
	private int curPage;

	/// <summary>
	/// The contents.
	/// </summary>
	public GameObject[] pageContents;

	/// <summary>
	/// The page number label.
	/// </summary>
	public UILabel pageLabel;

	/// <summary>
	/// The indexer.
	/// </summary>
	public string[] indexer;

	/// <summary>
	/// The help anchor.
	/// </summary>
	public GameObject helpAnchor;

	//
	// 스테이지 선택할 때 오픈할 헬프 씬의 값을 지정해주는 인스펙터상에 변수.  
	//

	/// <summary>
	/// The point_normal.
	/// </summary>
	public Transform point_normal;

	/// <summary>
	/// The point_wave start.
	/// </summary>
	public Transform point_waveStart;

	/// <summary>
	/// The point_gameplay.
	/// </summary>
	public Transform point_gameplay;


	/// <summary>
	/// Gets or sets the current page.
	/// </summary>
	/// <value>The current page.</value>
	public int CurrentPage
	{
		get { return curPage; }
		// The setter goes through setPage, so ++ and -- wrap around the ends.
		set { setPage(value); }
	}
	
	/// <summary>
	/// Sets the page.
	/// </summary>
	/// <param name="indexString">Index string.</param>
	public void setPage(string indexString)
	{
		// findIndex runs a second time only for the log.
		setPage(findIndex(indexer,indexString));
		Debug.Log ("--" + findIndex(indexer,indexString));
	}

	/// <summary>
	/// Sets the page.
	/// </summary>
	/// <param name="pageNum">Page number.</param>
	public void setPage(int pageNum)
	{
		if(pageNum < 0)
		{
			// Below 0 wraps to the last page and past the end wraps to 0, so an unknown index also
			// lands somewhere valid.
			curPage = pageContents.Length - 1;
		}
		else if(pageNum >= pageContents.Length)
		{
			curPage = 0;
		}
		else
		{
			curPage = pageNum;
		}
		
		tabSelect(pageContents,curPage);
		
		// Pages are stored from 0 and shown from 1.
		pageLabel.text = string.Format("Page {0}",curPage + 1);
	}

	/// <summary>
	/// 넥스트 버튼을 눌렀을 때
	/// </summary>
	public void buttonAct_next()
	{
		CurrentPage ++;
	}

	/// <summary>
	/// 이전 버튼을 눌렀을 때
	/// </summary>
	public void buttonAct_prev()
	{
		CurrentPage --;
	}

	/// <summary>
	/// 클로우즈 버튼을 눌렀을 때
	/// </summary>
	public void buttonAct_close()
	{
		outMenu();
	}

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		AppControl.Instance.stateFlag = "help";
		// Help always opens on the first page.
		curPage = 0;
		setPage(curPage);
		
		base.startup ();
	}
	
	/// <summary>
	/// 퀴트
	/// </summary>
	public override void quit ()
	{
		AppControl.Instance.stateFlag = string.Empty;
		base.quit ();
	}
}
