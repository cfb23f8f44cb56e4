// The two levels built in code, as the scene files would hold them: the loading page with
// GameControl, then mainGlass with the game's objects. Unset engine and NGUI fields are filled with
// blank placeholder children (the art is not here); only what the code indexes or reads is set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	public static DCObjectProvider provider;
	public static Transform uiRoot, world;
	public static Collider wall;
	static readonly List<Component> built = new List<Component>();

	public static void register()
	{
		Engine.RegisterLevel("loading", loadingLevel);
		Engine.RegisterLevel("mainGlass", mainLevel);
	}

	static void loadingLevel()
	{
		LoadingPageControl page = add<LoadingPageControl>("LoadingPage", null);
		GameControl gc = add<GameControl>("GameControl", null);
		GameSetup.configure(gc);
		DCFileManager.cache["userData"] = GameSetup.defaultProfile();
		fillAll();
	}

	static void mainLevel()
	{
		uiRoot = add<UIRoot>("UI Root", null).transform;
		world = new GameObject("World").transform;
		provider = add<DCObjectProvider>("DCObjectProvider", null);
		add<AppControl>("AppControl", null);

		GameControl gc = GameControl.Instance;
		gc.camObject = new GameObject("Camera");
		gc.camMainTitlePoint = child(gc.camObject, "camMainTitlePoint").transform;
		gc.gamePlayPoint = child(gc.camObject, "gamePlayPoint").transform;
		gc.bulletFireDisplayPoint = child(gc.camObject, "bulletFireDisplayPoint").transform;
		gc.mainTitleBGM = dc<DCAudioControl>(DCObjectType.DCDefault, world);
		provider.objectList.Remove(gc.mainTitleBGM);
		gc.mainTitleBGM.audio.clip = Resources.Load("mainTitle", typeof(AudioClip)) as AudioClip;

		titleObjects();
		tournamentObjects();
		resultObjects();
		shopObjects();
		playObjects();
		fillAll();
	}

	static void titleObjects()
	{
		dc<LoadingControl>(DCObjectType.loading);
		dc<TitleMenuControl>(DCObjectType.titleMenu);
		dc<BackgroundControl>(DCObjectType.background);

		// Each number under its part, so a screen that hides a currency hides its number.
		CreditControl credit = dc<CreditControl>(DCObjectType.credit);
		credit.bucksObject = child(credit.gameObject, "bucksObject");
		credit.bucksLabel = add<UILabel>("bucksLabel", credit.bucksObject.transform);
		credit.coinObject = child(credit.gameObject, "coinObject");
		credit.coinLabel = add<UILabel>("coinLabel", credit.coinObject.transform);
		credit.bucksPos = objs(credit, "bucksPos", 2);

		OptionControl option = dc<OptionControl>(DCObjectType.optionMenu);
		option.sensitiveSlider = add<UISlider>("sensitiveSlider", option.transform);
		option.sensitiveSlider.onChange = option.updateSensitive;
		// The buttons the game disables are named after the message they send, for the host's tap.
		option.musicVolBtn = add<UIButton>("buttonAct_bgm", option.transform);

		HelpControl help = dc<HelpControl>(DCObjectType.help);
		help.pageContents = objs(help, "page", 5);
		help.indexer = new[] { "normal", "waveStart", "gameplay", "items", "rank" };

		GameStatControl stat = dc<GameStatControl>(DCObjectType.gameStat);
		stat.medalSprite = comps<UISprite>(stat, "medal", 4);
		stat.lockObject = new GameObject[4];
		stat.contentsObject = new GameObject[4];
		for (int i = 0; i < 4; ++i) {
			GameObject row = child(stat.gameObject, "row" + i);
			stat.lockObject[i] = child(row, "lock");
			stat.contentsObject[i] = child(row, "contents");
			label(stat.lockObject[i], "LOCKED");
			foreach (string name in new[] { "Label-season", "Label-score", "Label-win" }) {
				add<UILabel>(name, stat.contentsObject[i].transform);
			}
		}

		dc<ReviewRewardControl>(DCObjectType.reviewReward);
		dc<ExitControl>(DCObjectType.exitMenu);

		SwitchDlgControl dlg = dc<SwitchDlgControl>(DCObjectType.switchDlg);
		dlg.buttonTab = objs(dlg, "buttons", 2);
		dlg.noLabel = add<UILabel>("no", dlg.buttonTab[0].transform);
		dlg.yesLabel = add<UILabel>("yes", dlg.buttonTab[0].transform);
		label(dlg.buttonTab[1], "OK");
	}

	static partial void tournamentObjects();
	static partial void resultObjects();
	static partial void shopObjects();
	static partial void playObjects();

	// ---- building helpers ----

	public static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A new object with component T; its unset fields are filled when the level is done.
	/// </summary>
	public static T add<T>(string name, Transform parent) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		T c = go.AddComponent<T>();
		built.Add(c);
		return c;
	}

	/// <summary>
	/// A DCObject of the provider's list, inactive until the game starts it.
	/// </summary>
	public static T dc<T>(DCObjectType type, Transform parent = null) where T : DCObject
	{
		T c = add<T>(type.ToString(), parent ?? uiRoot);
		c.objectType = type;
		c.gameObject.SetActive(false);
		provider.objectList.Add(c);
		return c;
	}

	public static GameObject[] objs(Component owner, string name, int n)
	{
		return Enumerable.Range(0, n).Select(i => child(owner.gameObject, name + i)).ToArray();
	}

	public static T[] comps<T>(Component owner, string name, int n) where T : Component
	{
		return Enumerable.Range(0, n).Select(i => add<T>(name + i, owner.transform)).ToArray();
	}

	/// <summary>
	/// A label whose text is part of the art (a stamp, a banner).
	/// </summary>
	public static UILabel label(GameObject parent, string text)
	{
		UILabel l = add<UILabel>("Label", parent.transform);
		l.text = text;
		return l;
	}

	static void fillAll()
	{
		for (int i = 0; i < built.Count; ++i) fill(built[i]);
		built.Clear();
	}

	static readonly Assembly engine = typeof(GameObject).Assembly, plugins = typeof(UILabel).Assembly;

	/// <summary>
	/// Gives each unset engine or NGUI field (and each unset entry of an array the scene sized) a
	/// blank placeholder child named after the field.
	/// </summary>
	static void fill(Component c)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.FieldType.IsArray && placeable(f.FieldType.GetElementType())) {
					Array a = f.GetValue(c) as Array;
					if (a == null) continue;
					for (int i = 0; i < a.Length; ++i)
						if ((a.GetValue(i) as UnityEngine.Object) == null) a.SetValue(placeholder(c, f.FieldType.GetElementType(), f.Name + i), i);
				}
				else if (placeable(f.FieldType) && (f.GetValue(c) as UnityEngine.Object) == null) {
					f.SetValue(c, placeholder(c, f.FieldType, f.Name));
				}
			}
		}
	}

	static bool placeable(Type t)
	{
		return typeof(UnityEngine.Object).IsAssignableFrom(t) && (t.Assembly == engine || t.Assembly == plugins);
	}

	static object placeholder(Component owner, Type t, string name)
	{
		if (typeof(Component).IsAssignableFrom(t)) {
			GameObject go = child(owner.gameObject, name);
			return t == typeof(Transform) ? go.transform : go.AddComponent(t.IsAbstract ? typeof(BlankTween) : t);
		}
		if (t == typeof(GameObject)) return child(owner.gameObject, name);
		UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
		o.name = name;
		return o;
	}
}
