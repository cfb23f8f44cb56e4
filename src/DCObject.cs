using UnityEngine;
using System.Linq;

/// <summary>
/// Base of every scene object the game starts and quits by type through DCObjectProvider.
/// </summary>
public class DCObject : MonoBehaviour
{
	public DCObjectType objectType;
	public DCObject parentObject;
	public bool isStarted;

	public event DCHandler.Handler onActionImpact;

	/// <summary>
	/// Adds a handler only once, like the other events of the game.
	/// </summary>
	public event DCHandler.Handler OnActionImpact {
		add {
			if (onActionImpact == null || !onActionImpact.GetInvocationList().Contains(value)) {
				onActionImpact += value;
			}
		}
		remove { onActionImpact -= value; }
	}

	public virtual void startup()
	{
		gameObject.SetActive(true);
		isStarted = true;
	}

	/// <summary>
	/// Does the base work itself: subclasses override both forms and must not run each other.
	/// </summary>
	public virtual void startup(object arg)
	{
		gameObject.SetActive(true);
		isStarted = true;
	}

	public virtual void startupForced()
	{
		gameObject.SetActive(true);
		isStarted = true;
	}

	public virtual void startupForced(object arg)
	{
		startupForced();
	}

	public virtual void quit()
	{
		isStarted = false;
		gameObject.SetActive(false);
	}

	public void quitForced()
	{
		isStarted = false;
		gameObject.SetActive(false);
	}

	public virtual void message(DCMsgType msg)
	{
		if (msg == DCMsgType.ActionImpact) {
			actionImpactAction();
		}
	}

	public virtual void message(DCMsgType msg, object arg)
	{
		message(msg);
	}

	public virtual void actionImpactAction()
	{
		if (onActionImpact != null) {
			onActionImpact();
		}
	}

	/// <summary>
	/// Shows only tabs[index]; -1 hides them all.
	/// </summary>
	public static void tabSelect(GameObject[] tabs, int index)
	{
		for (int i = 0; i < tabs.Length; ++i) {
			if (tabs[i] != null) tabs[i].SetActive(i == index);
		}
	}

	public static void posSelect(GameObject target, GameObject[] positions, int index)
	{
		target.transform.position = positions[index].transform.position;
	}

	public static int findIndex(string[] list, string value)
	{
		return System.Array.IndexOf(list, value);
	}
}
