using UnityEngine;

/// <summary>
/// Exit control.
/// </summary>
public class ExitControl : DCAnimSimpleObject
{
	/// <summary>
	/// 종료 버튼을 눌렀을 때
	/// </summary>
	public void buttonAct_exit()
	{
		Application.Quit();
	}

	/// <summary>
	/// キャンセルボタンを押したら
	/// </summary>
	public void buttonAct_cancel()
	{
		quit();
	}
}
