/*
 * Waits for GPGManager's authentication to succeed or fail, then loads the mainGlass scene
 * asynchronously while showing the percentage on a label.
 */
using UnityEngine;
using System.Collections;


public class LoadingPageControl : MonoBehaviour {

	public UILabel percentLabel;
	private bool isLoadGame = false;

	void Start () {
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}

	void Update () {
	}

	public IEnumerator StartLoad(string strSceneName)
	{
		// The flag turns a second call into a no-op, so only one scene load starts.
		if (!isLoadGame) {
			isLoadGame = true;
			
			AsyncOperation async = Application.LoadLevelAsync (strSceneName);
			
			while (!async.isDone) {
				// progress runs 0–1; 0.456 shows as 46%.
				float p = async.progress * 100;	
				int pRounded = Mathf.RoundToInt (p);
				percentLabel.text = string.Format ("Loading : {0}%", pRounded);

				yield return true;
			}
		}
	}


	private void authenticationSucceededEvent(string param) {
		// Both handlers unsubscribe on either outcome, so the load starts once.
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		
		Debug.Log("authenticationSucceededEvent: " + param);
		StartCoroutine("StartLoad", "mainGlass");
	}
	
	private void authenticationFailedEvent(string error) {
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		
		Debug.Log("authenticationFailedEvent: " + error);
		StartCoroutine("StartLoad", "mainGlass");
	}
}
