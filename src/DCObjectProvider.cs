using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the scene's DCObjects (pool members included) and starts or quits them by type.
/// </summary>
public class DCObjectProvider : MonoBehaviour
{
	private static DCObjectProvider instance;

	public List<DCObject> objectList = new List<DCObject>();

	public static DCObjectProvider Instance {
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
	}

	public DCObject getObject(DCObjectType type)
	{
		return objectList.Find(o => o != null && o.objectType == type);
	}

	/// <summary>
	/// An inactive member of that type, or null when the pool is used up.
	/// </summary>
	public DCObject getObjectNotActive(DCObjectType type)
	{
		return objectList.Find(o => o != null && o.objectType == type && !o.gameObject.activeSelf);
	}

	public void startupObject(DCObjectType type)
	{
		getObject(type).startup();
	}

	public void startupObject(DCObjectType type, object arg)
	{
		getObject(type).startup(arg);
	}

	public void startupObjectToChild(DCObjectType type, object arg, DCObject parent)
	{
		DCObject obj = getObject(type);
		obj.parentObject = parent;
		obj.startup(arg);
	}

	public void startupObjectForced(DCObjectType type)
	{
		getObject(type).startupForced();
	}

	public void quitObject(DCObjectType type)
	{
		getObject(type).quit();
	}

	public void quitAllActivedObject()
	{
		foreach (DCObject obj in objectList.ToArray()) {
			if (obj != null && obj.gameObject.activeSelf) obj.quit();
		}
	}
}
