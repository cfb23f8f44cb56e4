/*
 * Static helpers manage menus on GameControl's layer stack and start them through
 * DCObjectProvider, passing arg when given. A menu already in the top layer is simply started
 * again. Otherwise, appendMenu adds it to the top layer, and popMenu replaces the top layer with a
 * new one. overPopMenu instead pushes a new layer above the current one, so outMenu can return to
 * it.
 */
using UnityEngine;

public class UIMenuControl : DCAnimSimpleObject
{
	/// <summary>
	/// Calls the static popMenu with this object's own type.
	/// </summary>
	public void popMenu()
	{
		UIMenuControl.popMenu(this.objectType, null);
	}

	public static void appendMenu(DCObjectType menuType, object arg = null)
	{
		if (GameControl.Instance.layer.isExistInTopLayer(menuType))
		{
			if (arg == null)
			{
				DCObjectProvider.Instance.startupObject(menuType);
			}
			else
			{
				DCObjectProvider.Instance.startupObject(menuType, arg);
			}
		}
		else
		{
			GameControl.Instance.layer.addObjectType(menuType);
			if (arg == null)
			{
				DCObjectProvider.Instance.startupObject(menuType);
			}
			else
			{
				DCObjectProvider.Instance.startupObject(menuType, arg);
			}
		}
	}

	public static void popMenu(DCObjectType menuType, object arg = null)
	{
		if (GameControl.Instance.layer.isExistInTopLayer(menuType))
		{
			if (arg == null)
			{
				DCObjectProvider.Instance.startupObject(menuType);
			}
			else
			{
				DCObjectProvider.Instance.startupObject(menuType, arg);
			}
		}
		else
		{
			// With a single layer, that layer is quit but kept, so the stack then grows to 2.
			// Above that, the old top is removed first, so the size stays the same.
			if (GameControl.Instance.layer.layerSize > 1)
			{
				GameControl.Instance.layer.quitTopLayer();
				GameControl.Instance.layer.removeTopLayer();
			}
			else
			{
				GameControl.Instance.layer.quitTopLayer();
			}
			GameControl.Instance.layer.newLayer();
			GameControl.Instance.layer.addObjectType(menuType);
			if (arg == null)
			{
				DCObjectProvider.Instance.startupObject(menuType);
			}
			else
			{
				DCObjectProvider.Instance.startupObject(menuType, arg);
			}
		}
	}

	public static void overPopMenu(DCObjectType menuType, object arg = null)
	{
		if (GameControl.Instance.layer.isExistInTopLayer(menuType))
		{
			if (arg == null)
			{
				DCObjectProvider.Instance.startupObject(menuType);
			}
			else
			{
				DCObjectProvider.Instance.startupObject(menuType, arg);
			}
		}
		else
		{
			GameControl.Instance.layer.quitTopLayer();
			GameControl.Instance.layer.newLayer();
			GameControl.Instance.layer.addObjectType(menuType);
			if (arg == null)
			{
				DCObjectProvider.Instance.startupObject(menuType);
			}
			else
			{
				DCObjectProvider.Instance.startupObject(menuType, arg);
			}
		}
	}

	/// <summary>
	/// Quits and removes the top layer, then restarts the layer beneath it, which undoes
	/// overPopMenu.
	/// </summary>
	public static void outMenu()
	{
		GameControl.Instance.layer.quitTopLayer();
		GameControl.Instance.layer.removeTopLayer();
		GameControl.Instance.layer.startTopLayer();
	}

	/// <summary>
	/// Walks up the parents recursively, starting above tTarget itself, and returns the first
	/// UIRoot found, or null at the scene root.
	/// </summary>
	public UIRoot GetUIRoot(GameObject tTarget)
	{
		if (tTarget.transform.parent != null)
		{
			if (tTarget.transform.parent.gameObject.GetComponent<UIRoot>())
			{
				return tTarget.transform.parent.gameObject.GetComponent<UIRoot>();
			}
			return this.GetUIRoot(tTarget.transform.parent.gameObject);
		}
		else
		{
			return null;
		}
	}
}
