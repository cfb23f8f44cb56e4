using UnityEngine;

/// <summary>
/// Scene singleton: starts the game and opens the exit menu on the back key when no menu is open.
/// stateFlag names the open menu (empty when none).
/// </summary>
public class AppControl : MonoBehaviour
{
	private static AppControl instance;

	public string stateFlag = string.Empty;

	public static AppControl Instance {
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		GameControl.Instance.startup();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && string.IsNullOrEmpty(stateFlag)) {
			DCObjectProvider.Instance.startupObject(DCObjectType.exitMenu);
		}
	}
}
