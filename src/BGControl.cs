using UnityEngine;

/// <summary>
/// BG control.
/// </summary>
public class BGControl : DCAnimSimpleObject
{

	/// <summary>
	/// The lightmapping.
	/// </summary>
	//라이트 맵핑으로 활용할 텍스쳐
	public Texture2D[] lightmapping;

	/// <summary>
	/// The bg prefab.
	/// </summary>
	//BG 프리팹
	public Transform[] bgPrefab;

	/// <summary>
	/// The bg tab.
	/// </summary>
	//BG 인스턴싱 전환을 돕는 보조 객체
	public GameObject[] bgTab;

	/// <summary>
	/// The dont instance mode.
	/// </summary>
	//TabMode시 인스턴싱 체크 여부
	public bool dontInstanceMode;

	/// <summary>
	/// The bg anchor.
	/// </summary>
	public GameObject bgAnchor;

	/// <summary>
	/// Startup the specified arg.
	/// </summary>
	/// <param name="arg">Argument.</param>
	public override void startup (object arg)
	{
		// arg must be a boxed int; it indexes both bgPrefab and lightmapping, so both arrays need
		// an entry for every background number.
		int bgNum = (int)arg;
		if(!dontInstanceMode)
		{ // not tab mode
			// Old backgrounds are cleared first so only one instance ever sits under the anchor.
			foreach(Transform trans in bgAnchor.transform)
			{
				Destroy(trans.gameObject);
			}

			// instancing
			Transform instObj = Instantiate(bgPrefab[bgNum]) as Transform;
			instObj.parent = bgAnchor.transform;
			instObj.localScale = Vector3.one;
			instObj.localPosition = Vector3.zero;
		}
		else
		{ // tab mode
			// Tab mode only toggles objects that already exist instead of instantiating a prefab.
			DCObject.tabSelect(bgTab,bgNum);
		}

		// Lightmaps are replaced in both modes, so lightmapping needs an entry even when tab mode
		// is used.
		LightmapSettings.lightmaps = makeLightmapData(bgNum);

		base.startup (arg);
	}

	/// <summary>
	/// Makes the lightmap data.
	/// .
	/// </summary>
	/// <returns>The lightmap data.</returns>
	/// <param name="bgNum">Background number.</param>
	public LightmapData[] makeLightmapData(int bgNum)
	{
		// Only one lightmap slot is built, so every background uses lightmap index 0.
		LightmapData[] lmData = new LightmapData[1];
		for(int i = 0; i < 1; i++)
		{
			lmData[i] = new LightmapData();
		}
		for(int i = 0; i < 1; i++)
		{
			lmData[i].lightmapFar = lightmapping[
			                                     bgNum];
		}
		return lmData;
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public override void quit ()
	{
		if(!dontInstanceMode)
		{ // not tab mode
			foreach(Transform trans in bgAnchor.transform)
			{
				Destroy(trans.gameObject);
			}
		}
		else
		{ // tab mode
			// Passing -1 to tabSelect is how tab mode hides every background on quit.
			DCObject.tabSelect(bgTab,-1);
		}
	}
}
