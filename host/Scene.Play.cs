// The play objects of mainGlass: countdown, hints, the aim system with its bullet prefab, the play
// model, the target provider, the HUD (bullets, rank, timer), boost, pause, messages, the target and
// item pools with their shards and particles, the wall, and the stage data, target gens and paths.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Five entries, one per tournamentData index in GameSetup; each becomes the prefix of gen IDs
	/// and the tag of a stage in stageData.
	/// </summary>
	static readonly string[] categories = { "rookie", "senior", "amature", "national", "practice" };

	static partial void playObjects()
	{
		dc<CountAnimControl>(DCObjectType.countAnim);
		HintWindow hint = dc<HintWindow>(DCObjectType.hintWindow);
		hint.hintPage = objs(hint, "page", 3);
		string[] hints = { "Break 2 or 3 bottles with one shot", "Hit the bullseye for combo points", "Shoot items: grenade, x2, speed loader" };
		for (int i = 0; i < 3; ++i) label(hint.hintPage[i], hints[i]);
		hint.dur = 3f;

		// The bullet prefab sits switched on under an inactive holder, so its copies come out active.
		GameObject prefabs = child(world.gameObject, "prefabs");
		prefabs.SetActive(false);
		// Tag, speed, Rigidbody and CapsuleCollider are set on the prefab itself, so every copy
		// carries them.
		ArrowControl arrow = add<ArrowControl>("arrow", prefabs.transform);
		arrow.tag = "ball";
		arrow.speed = 3000f;
		arrow.gameObject.AddComponent<Rigidbody>();
		arrow.gameObject.AddComponent<CapsuleCollider>();

		// Six gun children, gun0 to gun5, match the six guns of GameSetup, each with a firePoint
		// child at the same index.
		AimSystem aim = dc<AimSystem>(DCObjectType.aimSystem);
		aim.gunSelect = objs(aim, "gun", 6);
		aim.gunfirePoint = aim.gunSelect.Select(g => child(g, "firePoint")).ToArray();
		aim.inGameObject = objs(aim, "button", 2);
		aim.inGameObject2 = objs(aim, "aimButton", 1);
		// Reads the camera that mainLevel creates on GameControl before it calls playObjects;
		// calling this earlier would meet a null camObject.
		aim.camObject = GameControl.Instance.camObject.transform;
		aim.arrowObject = arrow.transform;

		// These two sit under world instead of the UI root that dc uses when no parent is given.
		dc<DummyPlayControl>(DCObjectType.playModel, world);
		dc<TargetProvider>(DCObjectType.targetProvider, world);

		// Jacket 0 holds up to 12 bullets (6-, 10- and 12-shot guns), jackets 1 and 2 hold 7 and 8.
		BulletUIControl bullet = dc<BulletUIControl>(DCObjectType.bulletUI);
		bullet.jacketObject = objs(bullet, "jacket", 3);
		// Jackets get 12, 7 and 8 sprites, all named img_bullet, so the screen lists one name per
		// active sprite.
		bullet.bullets = new[] { 12, 7, 8 }.Select((n, j) => new BulletObject { bullets = sprites(bullet.jacketObject[j], "img_bullet", n) }).ToArray();
		// Skip(6) switches off sprites 6 to 11 of jacket 0, leaving six shown at start.
		foreach (GameObject b in bullet.bullets[0].bullets.Skip(6)) b.SetActive(false);
		bullet.reloadLabelObject = child(bullet.gameObject, "reload");
		label(bullet.reloadLabelObject, "RELOAD");

		MainUIControl main = dc<MainUIControl>(DCObjectType.mainUI);
		main.prevScoreAnchor = child(main.gameObject, "prev");
		main.myScoreAnchor = child(main.gameObject, "me");
		main.nextScoreAnchor = child(main.gameObject, "next");
		// Each anchor gets three labels, e.g. prev0 to prev2, so the three label arrays index the
		// same positions.
		main.prevScoreLabel = comps<UILabel>(main.prevScoreAnchor.transform, "prev", 3);
		main.myScoreLabel = comps<UILabel>(main.myScoreAnchor.transform, "me", 3);
		main.nextScoreLabel = comps<UILabel>(main.nextScoreAnchor.transform, "next", 3);
		main.prevReloadMark = sprite(main.prevScoreAnchor, "img_mark_reload");
		main.prevBullsMark = sprite(main.prevScoreAnchor, "img_mark_bullseye");
		main.nextReloadMark = sprite(main.nextScoreAnchor, "img_mark_reload");
		main.nextBullsMark = sprite(main.nextScoreAnchor, "img_mark_bullseye");
		main.distToPrev = child(main.gameObject, "distToPrev");
		main.distToPrevLabel = add<UILabel>("dist", main.distToPrev.transform);
		main.distToNext = child(main.gameObject, "distToNext");
		main.distToNextLabel = add<UILabel>("dist", main.distToNext.transform);
		main.trophyMarkObj = child(main.gameObject, "trophy");
		main.trophySprite = add<UISprite>("trophySprite", main.trophyMarkObj.transform);
		main.roundPassObject = child(main.gameObject, "roundPass");
		main.roundPassSprite = add<UISprite>("strip", main.roundPassObject.transform);
		main.roundPassLabel = add<UILabel>("pass", main.roundPassObject.transform);

		Boost2x boost = dc<Boost2x>(DCObjectType.boost2x);
		label(boost.gameObject, "x2");
		PauseMenuControl pause = dc<PauseMenuControl>(DCObjectType.pauseMenu);
		label(pause.gameObject, "PAUSE");

		// Messages: the combo popup's label is set by the bottle; the others show their art text.
		dc<MessageControl>(DCObjectType.comboMessage, world).startTween = new UITweener[1];
		var messages = new Dictionary<DCObjectType, string> {
			{ DCObjectType.bullsEyeMessage, "BULLSEYE" }, { DCObjectType.doubleMessage, "DOUBLE" },
			{ DCObjectType.tripleMessage, "TRIPLE" }, { DCObjectType.messageBoost2x, "SCORE x2" },
			{ DCObjectType.messageSpeedloader, "SPEED LOADER +1" },
		};
		foreach (var m in messages) {
			// Only the bullseye message goes under world; the others pass null and so land under
			// the UI root.
			MessageControl mc = dc<MessageControl>(m.Key, m.Key == DCObjectType.bullsEyeMessage ? world : null);
			// The one-element array stays null until fillAll, which fills the empty slot with a
			// BlankTween because UITweener is abstract.
			mc.startTween = new UITweener[1];
			mc.msgLabel = label(mc.gameObject, m.Value);
		}

		// The target pools, their shards and the item pools.
		targets(DCObjectType.bottle, DCObjectType.bottle_frag, 8, 0, 0);
		targets(DCObjectType.window, DCObjectType.window_frag, 3, 0, 0);
		targets(DCObjectType.bottle2, DCObjectType.bottle2_frag, 4, 0, 0);
		// Cubes attack the player: 0.1 of life every 2 seconds until shot.
		targets(DCObjectType.cube, DCObjectType.cube_frag, 2, 2f, 0.1f);
		// Each item type gets a single object with a sphere collider and a TargetData whose
		// healthGain is 0.
		foreach (DCObjectType t in new[] { DCObjectType.item_genarade, DCObjectType.item_x2, DCObjectType.item_speedLoader }) {
			GameItemController item = dc<GameItemController>(t, world);
			item.tag = "gameItem";
			item.gameObject.AddComponent<SphereCollider>();
			item.targetData = new TargetData { healthGain = 0 };
		}
		foreach (DCObjectType t in new[] { DCObjectType.ptc_firework, DCObjectType.ptc_explosion, DCObjectType.ptc_2x, DCObjectType.ptc_speedLoader })
			dc<ParticleControl>(t, world);

		GameObject wallObject = child(world.gameObject, "wall");
		wallObject.tag = "wall";
		wall = wallObject.AddComponent<BoxCollider>();

		// Runs last, once world exists, since every path and container it adds is parented there.
		stageData();
	}

	/// <summary>
	/// The object is named after the sprite and its spriteName set, which is what the host's screen
	/// prints for sprites.
	/// </summary>
	static UISprite sprite(GameObject parent, string spriteName)
	{
		UISprite s = add<UISprite>(spriteName, parent.transform);
		s.spriteName = spriteName;
		return s;
	}

	static GameObject[] sprites(GameObject parent, string spriteName, int n)
	{
		// All n siblings share one name, so a lookup by that name reaches only the first of them.
		return Enumerable.Range(0, n).Select(i => sprite(parent, spriteName).gameObject).ToArray();
	}

	/// <summary>
	/// Builds n targets of one type plus one FragmentControl of their shard type; attackTime and
	/// attackDamage stay 0 for non-attackers, and the bullseye child, radius 0.3 inside a body of
	/// radius 1, is what the host's hit command reaches when bullseye is asked.
	/// </summary>
	static void targets(DCObjectType type, DCObjectType frag, int n, float attackTime, float attackDamage)
	{
		for (int i = 0; i < n; ++i) {
			bottleControl b = dc<bottleControl>(type, world);
			b.tag = "target";
			b.gameObject.AddComponent<SphereCollider>().radius = 1f;
			b.fragType = frag;
			b.targetData = new TargetData { attackTime = attackTime, attackDamage = attackDamage };
			b.bullsEyeControl = add<BullsEyeControl>("bullsEye", b.transform);
			b.bullsEyeControl.parentObject = b;
			b.bullsEyeControl.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
		}
		dc<FragmentControl>(frag, world);
	}

	// ---- stage data, target gens and paths ----

	static AnimationCurve curve(params float[] timeValue)
	{
		// Reads arguments as time, value pairs: curve(0, 1, 10, 2) gives keys (0, 1) and (10, 2);
		// an odd trailing value is dropped by the integer division.
		return new AnimationCurve(Enumerable.Range(0, timeValue.Length / 2).Select(i => new Keyframe(timeValue[2 * i], timeValue[2 * i + 1])).ToArray());
	}

	/// <summary>
	/// Each path is placed at (0, 0, 30); nodes come from consecutive x, y, z triples and an
	/// incomplete trailing triple is ignored.
	/// </summary>
	static iTweenPathExtand path(string name, bool closed, params float[] xyz)
	{
		iTweenPathExtand p = add<iTweenPathExtand>(name, world);
		p.transform.position = new Vector3(0, 0, 30);
		for (int i = 0; i + 2 < xyz.Length; i += 3) p.nodes.Add(new Vector3(xyz[i], xyz[i + 1], xyz[i + 2]));
		p.nodeSpeed = new[] { 1f, 1.3f, 1f };
		p.randomRange = new Vector3(0.5f, 1f, 0);
		p.isClosedPath = closed;
		return p;
	}

	// A gen entity: the first wave comes a quarter interval after it starts, later waves come faster,
	// and waves grow from genAmount to twice that.
	static TargetGenEntity entity(TargetGenType genType, float speed, int amount, float interval, TargetEndType endType, float end, iTweenPathExtand[] paths, params DCObjectType[] objs)
	{
		// One end value feeds both duration and optEndNum, so end 3 sets both to 3 whichever
		// endType reads it; isPrimaryTarget depends on DCObjectType's declaration order, needs at
		// least one object in objs, and is false when the first is cube.
		return new TargetGenEntity {
			genType = genType, speed = speed, genAmount = amount, interval = interval, genObj = objs, pathObj = paths,
			endType = endType, duration = end, optEndNum = (int)end, optSequenceInterval = 0.4f, optBombInterval = 0.5f,
			genAmountCurve = curve(0, 1, 10, 2), intervalCurve = curve(0, 0.25f, 1, 1, 45, 0.6f),
			isPrimaryTarget = objs[0] >= DCObjectType.bottle && objs[0] != DCObjectType.cube, bullsEyeRatio = 0.8f, fireSpeed = 1f, spreadAmount = 0.5f,
		};
	}

	static TargetGenPair pair(StartType startType, float startTime, TargetGenEntity e, int specEntity = 0)
	{
		return new TargetGenPair { startType = startType, startTime = startTime, genEntity = e, optSpecEntityNum = specEntity };
	}

	static void stageData()
	{
		// lr offers two opposite crossings in one array; the other arrays hold one path each, and
		// row serves only as the windows' offsetPath.
		iTweenPathExtand[] lr = { path("pathLeftRight", false, -12, 2, 0, 0, 4, 0, 12, 2, 0), path("pathRightLeft", false, 12, 3, 0, 0, 5, 0, -12, 3, 0) };
		iTweenPathExtand[] loop = { path("pathLoop", true, -6, 0, 2, 0, 2, 2, 6, 0, 2, -6, 0, 2) };
		iTweenPathExtand[] fly = { path("pathFly", false, -14, -2, -2, 0, 8, -2, 14, -2, -2) };
		iTweenPathExtand[] high = { path("pathHigh", false, -10, 7, -4, 0, 7, -4, 10, 7, -4) };
		iTweenPathExtand row = path("pathRow", false, -4, 0, 0, 0, 0, 0, 4, 0, 0);

		List<TargetGen> gens = new List<TargetGen>();
		List<StageData> stages = new List<StageData>();
		for (int c = 0; c < categories.Length; ++c) {
			string name = categories[c];
			// Base speed rises with the category index, rookie 0.07 to practice 0.11; the round-5
			// copy multiplies by 1.3, so rookie_main5 runs at 0.091.
			float speed = 0.07f + 0.01f * c;
			// The main gen, with a faster copy for the fifth round; attackers in tournaments, not practice.
			foreach (string round in new[] { "", "5" }) {
				float s = round == "" ? speed : speed * 1.3f;
				TargetGenEntity windows = entity(TargetGenType.bomb, s, 3, 3, TargetEndType.downCount, 3, loop, DCObjectType.window);
				windows.offsetPath = new[] { row };
				// The bottle2 wave starts half a second after the previous entity ends, and the
				// last wave one second after entity 0 ends via specEntity 0.
				List<TargetGenPair> pairs = new List<TargetGenPair> {
					pair(StartType.SinceFromStart, 0.5f, entity(TargetGenType.sequence, s, 3, 5, TargetEndType.duration, 15, lr, DCObjectType.bottle)),
					pair(StartType.SinceFromStart, 6, windows),
					pair(StartType.SinceFromPrevEntityEnd, 0.5f, entity(TargetGenType.sequence, s * 1.5f, 2, 4, TargetEndType.genTime, 3, fly, DCObjectType.bottle2)),
					pair(StartType.SinceFromSpecEntityEnd, 1, entity(TargetGenType.sequence, s, 4, 5, TargetEndType.duration, 40, lr, DCObjectType.bottle, DCObjectType.bottle2), 0),
				};
				// Index 4 is practice, so only the four tournaments gain the pair that starts the
				// "_attack" gen by ID; that ID must match the gen added just below.
				if (c != 4) pairs.Add(pair(StartType.SinceFromStart, 2, new TargetGenEntity { genType = TargetGenType.otherTargetGen, optOtherTargetGenID = name + "_attack" }));
				gens.Add(new TargetGen { genID = name + "_main" + round, genPair = pairs.ToArray() });
			}
			gens.Add(new TargetGen { genID = name + "_attack", genPair = new[] {
				pair(StartType.SinceFromStart, 0, entity(TargetGenType.keepAmount, speed, 1, 3, TargetEndType.duration, 40, loop, DCObjectType.cube)),
			} });
			// Items one by one: grenade, x2, speed loader; the gen starts over when they are gone.
			TargetGenEntity items = entity(TargetGenType.sequence, 0.15f, 1, 4, TargetEndType.genTime, 3, high, DCObjectType.item_genarade, DCObjectType.item_x2, DCObjectType.item_speedLoader);
			gens.Add(new TargetGen { genID = name + "_items", repeatable = true, genPair = new[] { pair(StartType.SinceFromStart, 3, items) } });
			// targetSetString names only the _main and _items gens; neither _main5 nor _attack is
			// listed here.
			stages.Add(new StageData { stageRange = "1-", tag = name, tControl = StageDataControl.addData, targetSetString = name + "_main," + name + "_items" });
		}
		// Each category adds four gens (main, main5, attack, items), so the container holds 20
		// gens and the stage list 5 stages.
		add<TargetGenContainer>("TargetGenContainer", world).targetGen = gens.ToArray();
		add<StageDataContainer>("StageDataContainer", world).stageData = stages;
	}
}
