// The start's scenes: each built as the game's scene file would hold it (objects, components,
// inspector values, tags, prefabs). Art and sound are blank placeholders named after their fields.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds one named scene into the Engine's object list, and Host then plays it. Build checks the
/// name, resets the engine and sets the level name, then a per-scene builder makes objects with Obj
/// and Solid, adds scripts and fills their fields. It wires those scripts to one another by direct
/// references. Objects passed through Prefab leave the running scene until they are instantiated.
/// Lookups with GameObject.Find need the named object built earlier in the same builder.
/// </summary>
public static class Scenes
{
	public static readonly string[] Names = { "race", "space", "tutorial", "rails", "menu", "select" };

	public static void Build(string name)
	{
		// An unknown name throws before Reset, so the scene already running is left as it was.
		if (Array.IndexOf(Names, name) < 0) throw new ArgumentException("no scene " + name + " (scenes: " + string.Join(", ", Names) + ")");
		Engine.Reset();
		// the rail points file lies beside the build, as under Unity's project root
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		// The name is set before any object exists, so scripts see the new level name from their
		// first Awake.
		Application.loadedLevelName = name;
		// The three race scenes share one builder. Tutorial adds the tutorial parts, and space is
		// the one whose LapManager gets usesLapPair false.
		if (name == "race" || name == "space" || name == "tutorial") Race(name == "tutorial", name != "space");
		else if (name == "rails") Rails();
		else if (name == "menu") Menu();
		else Select();
	}

	static GameObject Obj(string name, string tag, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	// an object with a box collider, and a renderer when it is seen
	static GameObject Solid(string name, string tag, Vector3 position, Vector3 scale, bool seen = true)
	{
		GameObject go = Obj(name, tag, position);
		go.transform.localScale = scale;
		go.AddComponent<Collider>();
		if (seen) go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Only scripts added this way get placeholder art. Plain AddComponent leaves their texture and
	/// clip fields as the class sets them.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component { return Placeholders(go.AddComponent<T>()); }

	// blank art and sound, named after the field that holds it
	static T Placeholders<T>(T c) where T : Component
	{
		// Only public fields are examined.
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture(f.Name));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Texture[]))
			{
				// The array keeps the length its field initializer gave, so that initializer must
				// exist. A three-slot field named frames gets frames_0, frames_1 and frames_2.
				Texture[] t = new Texture[((Texture[])f.GetValue(c)).Length];
				for (int i = 0; i < t.Length; i++) t[i] = new Texture(f.Name + "_" + i);
				f.SetValue(c, t);
			}
		}
		return c;
	}

	static Camera MakeCamera(string name, Vector3 position)
	{
		// The MainCamera tag is the tag Unity's Camera.main looks for, and the race scenes give
		// both of their cameras this tag.
		GameObject go = Obj(name, "MainCamera", position);
		return go.AddComponent<Camera>();
	}

	static MainMenu Button(GameObject go, ButtonType type, int number, int bounds, Vector2 screen)
	{
		MainMenu b = Add<MainMenu>(go);
		b.onClick = type;
		b.buttonNumber = number;
		b.setBounds = bounds;
		b.buttonIsVertical = true;
		b.desiredScreenPosition = screen;
		// Every button gets the same size, 0.3 by 0.1. Callers pass the button's index in its
		// group as number and the group's count as bounds.
		b.sizeW = 0.3f;
		b.sizeH = 0.1f;
		return b;
	}

	static GameObject Prefab(GameObject go) { Engine.MakePrefab(go); return go; }

	static void Race(bool tutorial, bool usesLapPair)
	{
		// The ship starts at z -450 and height 8.5. The track box under it is centred at the
		// origin and scaled 200 wide and 1000 long.
		GameObject player = Solid("Player", "Player", new Vector3(0, 8.5f, -450), Vector3.one);
		Transform p = player.transform;
		// The model is a child of the ship and moves with it, and its renderer later carries the
		// player's texture.
		GameObject model = Obj("model", "Untagged", p.position, p);
		model.AddComponent<Renderer>();
		// The paddle is left unparented. Both move components and the hover camera get its
		// transform.
		GameObject paddle = Obj("paddle", "Untagged", p.position);
		Solid("race_track", "race_track", Vector3.zero, new Vector3(200, 1, 1000));

		// cameras
		Camera hoverCam = MakeCamera("hover_camera", new Vector3(0, 10, -456));
		shipCamera_hover hover_cam = hoverCam.gameObject.AddComponent<shipCamera_hover>();
		hover_cam.target_paddle = paddle.transform;
		hover_cam.target_model = model.transform;
		Camera flyCam = MakeCamera("fly_camera", new Vector3(-6, 8.5f, -450));
		shipCamera_fly fly_cam = flyCam.gameObject.AddComponent<shipCamera_fly>();
		fly_cam.target = p;

		// prefabs
		GameObject spark = Prefab(Obj("spark", "Untagged", Vector3.zero));
		// This one particle system on the spark prefab is handed to both bullet prefabs as
		// peffect.
		ParticleSystem sparks = spark.AddComponent<ParticleSystem>();
		GameObject laser = Prefab(Solid("laser", "Untagged", Vector3.zero, Vector3.one * 0.2f));
		Bullet_Laser laserShot = laser.AddComponent<Bullet_Laser>();
		laserShot.peffect = sparks;
		GameObject blast = Prefab(Solid("blast", "Untagged", Vector3.zero, Vector3.one * 0.4f));
		Bullet_Blast blastShot = blast.AddComponent<Bullet_Blast>();
		blastShot.peffect = sparks;
		GameObject portraits = Prefab(Obj("portraits", "Untagged", Vector3.zero));
		InnerPortraitDrawer inner = Add<InnerPortraitDrawer>(portraits);
		inner.desiredScreenPosition = new Vector2(0.1f, 0.85f);
		inner.sizeW = inner.sizeH = 0.15f;
		GameObject pauseMenu = Prefab(Obj("pause_menu", "Untagged", Vector3.zero));
		// The two pause buttons sit on one object as two MainMenu components, numbered 0 and 1 of
		// 2. The finish menu below is built the same way.
		Button(pauseMenu, ButtonType.RETURN_TO_MENU, 0, 2, new Vector2(0.5f, 0.6f));
		Button(pauseMenu, ButtonType.QUIT, 1, 2, new Vector2(0.5f, 0.45f));
		GameObject finishMenu = Prefab(Obj("finish_menu", "Untagged", Vector3.zero));
		Button(finishMenu, ButtonType.REPLAY, 0, 2, new Vector2(0.5f, 0.3f));
		Button(finishMenu, ButtonType.RETURN_TO_MENU, 1, 2, new Vector2(0.5f, 0.15f));

		// the player's ship
		player.AddComponent<Rigidbody>();
		ShipControls ship = player.AddComponent<ShipControls>();
		GameObject hud = Obj("hud_background", "Untagged", Vector3.zero);
		hud.AddComponent<Renderer>();
		hud.AddComponent<HUD_Background>();
		ship.guiBG = hud.transform;
		GameObject touchGui = Obj("touch_gui", "Untagged", Vector3.zero);
		// Each GUITexture field gets its own component, and both sit on one shared touch_gui
		// object.
		ship.guiTexturetoUse = Add<GUITexture>(touchGui);
		ship.guiTexturetoUse_ui = Add<GUITexture>(touchGui);
		// The hover and fly components get the same explode time, hit cooldown and bar limits, and
		// fly also starts BarMax at the normal 0.7.
		Move_Ship_Hover_Component hover = player.AddComponent<Move_Ship_Hover_Component>();
		hover.turningPaddle = paddle.transform;
		hover.lscale = Vector3.one;
		hover.time_to_explode = 3;
		hover.duration_hitCooldown = 0.5f;
		hover.BarMaxNormal = 0.7f;
		hover.BarMaxBoost = 1;
		Move_Ship_Fly_Component fly = player.AddComponent<Move_Ship_Fly_Component>();
		fly.turningPaddle = paddle.transform;
		fly.time_to_explode = 3;
		fly.duration_hitCooldown = 0.5f;
		fly.BarMaxNormal = 0.7f;
		fly.BarMaxBoost = 1;
		fly.BarMax = 0.7f;
		Trigger_ToPortal_Component toPortal = player.AddComponent<Trigger_ToPortal_Component>();
		// The portal marker stands 300 above the origin, and the track marker sits at height 8.5
		// and z -300.
		toPortal.marker_ToPortal = Obj("portal_marker", "Untagged", new Vector3(0, 300, 0)).transform;
		toPortal.player = p;
		Trigger_ToTrack_Component toTrack = player.AddComponent<Trigger_ToTrack_Component>();
		toTrack.marker_ToTrack = Obj("track_marker", "Untagged", new Vector3(0, 8.5f, -300)).transform;
		toTrack.player = p;
		player.AddComponent<Trigger_BoostWarp_Start>();
		player.AddComponent<Trigger_BoostWarp_End>();
		player.AddComponent<Trigger_BoostWarp>();
		player.AddComponent<Trigger_Tutorial>().usingTut = tutorial;
		player.AddComponent<Trigger_InstaKill>();
		player.AddComponent<ship_collision_component>().player = p;
		player.AddComponent<Ship_Bump>();
		Camera_Manager cams = player.AddComponent<Camera_Manager>();
		cams.hover_cam = hover_cam;
		cams.fly_cam = fly_cam;
		LapManager laps = player.AddComponent<LapManager>();
		laps.usesLapPair = usesLapPair;
		player.AddComponent<Trigger_LapPair>().lapman = laps;
		player.AddComponent<ScoreManager>();
		MessagePlayer messages = player.AddComponent<MessagePlayer>();
		messages.messageStyle = new GUIStyle();
		messages.message_width_height = new Vector2(300, 30);
		messages.position_lap = new Vector2(0.75f, 0.05f);
		messages.position_laptime = new Vector2(0.75f, 0.1f);
		messages.position_score = new Vector2(0.75f, 0.15f);
		messages.position_speed = new Vector2(0.85f, 0.9f);
		messages.position_speed_title = new Vector2(0.78f, 0.9f);
		messages.position_lap_place = new Vector2(0.05f, 0.9f);
		messages.position_laptime_lapend = new Vector2(0.4f, 0.4f);
		messages.position_lapscore = new Vector2(0.4f, 0.45f);
		SoundManager sound = Add<SoundManager>(player);
		// A child of the player is made for each public AudioSource field, and its source is
		// stored back in that field. For example, source_engine gets the child sound_engine.
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioSource))
			{
				AudioSource source = Obj(f.Name.Replace("source_", "sound_"), "Untagged", p.position, p).AddComponent<AudioSource>();
				// Sources start silent, and only the engine source below is given a clip and set
				// to play on awake.
				source.playOnAwake = false;
				f.SetValue(sound, source);
			}
		sound.source_engine.clip = new AudioClip { name = "clip_engine" };
		sound.source_engine.playOnAwake = true;
		ShootingManager shooting = player.AddComponent<ShootingManager>();
		shooting.shooter_body = p;
		// The guns sit one unit to either side of the ship and one unit ahead, so gun_left starts
		// at (-1, 8.5, -449).
		shooting.shot_origin_L = Obj("gun_left", "Untagged", p.position + new Vector3(-1, 0, 1), p).transform;
		shooting.shot_origin_R = Obj("gun_right", "Untagged", p.position + new Vector3(1, 0, 1), p).transform;
		shooting.bulletTransform_Laser = laserShot;
		shooting.bulletTransform_Blast = blastShot;
		shooting.cooldown_heatrate = 25;
		shooting.cooldown_decay = 0.5f;
		shooting.cooldown_point = 0.5f;
		player.AddComponent<EffectComponent>();
		UIBars bars = player.AddComponent<UIBars>();
		BarType[] barTypes = { BarType.ENERGY, BarType.VELOCITY, BarType.COOLDOWN, BarType.TIME };
		bars.bars = new AddBar[barTypes.Length];
		for (int i = 0; i < barTypes.Length; i++)
		{
			GameObject barObj = Obj("bar_" + barTypes[i].ToString().ToLower(), "Untagged", Vector3.zero);
			AddBar bar = Add<AddBar>(barObj);
			bar.player = ship;
			bar.barType = barTypes[i];
			// The bars step down half a unit each in list order: energy 1, velocity 0.5, cooldown
			// 0, time -0.5.
			bar.projectUp = 1 - i * 0.5f;
			barObj.AddComponent<BarMaster>();
			bars.bars[i] = bar;
		}
		player.AddComponent<PortraitDrawer>().pdmPrefab = portraits;
		PauseMenu pause = player.AddComponent<PauseMenu>();
		pause.pmmPrefab = pauseMenu;
		pause.fmmPrefab = finishMenu;
		player.AddComponent<StatDrawer>().statStyle = new GUIStyle();
		Add<Countdown>(player);
		player.AddComponent<Detonator>();

		// what the ship meets
		foreach (string kind in new[] { "energy_pickup", "point_pickup" })
		{
			// Both pickups stand at x -30, the energy pickup at z -200 and the point pickup at z
			// -150, each with its own emitter.
			GameObject pickup = Solid(kind, "Untagged", new Vector3(-30, 5, kind == "energy_pickup" ? -200 : -150), Vector3.one * 2);
			ParticleEmitter emitter = pickup.AddComponent<ParticleEmitter>();
			if (kind == "energy_pickup") pickup.AddComponent<Trigger_Pickup_Energy>().emitter = emitter;
			else pickup.AddComponent<Trigger_Pickup_Point>().emitter = emitter;
		}
		GameObject energyUnit = Prefab(Solid("energy_unit", "Untagged", Vector3.zero, Vector3.one * 2));
		energyUnit.AddComponent<Trigger_Pickup_Energy>().emitter = energyUnit.AddComponent<ParticleEmitter>();
		// The box is handed the energy_unit prefab, which ObjectHealthManager instantiates where
		// the box stood when its health runs out.
		Solid("box", "Untagged", new Vector3(-30, 5, -100), Vector3.one * 2).AddComponent<ObjectHealthManager>().energyPrefab = energyUnit;
		Solid("obstruction_stopper", "obstruction_stopper", new Vector3(-40, 5, 0), new Vector3(4, 10, 4));
		// Each trigger is named and tagged the same and placed 100 further along z. So
		// trigger_lapPair_A sits at z -400 and trigger_InstaKill at z 300, all at x 90, unseen and
		// marked isTrigger.
		string[] triggers = { "trigger_lapPair_A", "trigger_lapPair_B", "trigger_ToPortal", "trigger_ToTrack", "trigger_boostWarpStart", "trigger_boostWarp", "trigger_boostWarpEnd", "trigger_InstaKill" };
		for (int i = 0; i < triggers.Length; i++)
			Solid(triggers[i], triggers[i], new Vector3(90, 5, -400 + i * 100), new Vector3(10, 10, 2), false).collider.isTrigger = true;
		// This Find must come after the trigger loop. The spawn point is a child of
		// trigger_ToTrack, turned 90 degrees about y.
		GameObject spawn = Obj("spawnDirection", "spawnDirection", Vector3.zero, GameObject.Find("trigger_ToTrack").transform);
		spawn.transform.localRotation = Quaternion.Euler(0, 90, 0);

		// the AI racer
		GameObject ai = Solid("AI_racer", "Untagged", new Vector3(20, 8.5f, -450), Vector3.one);
		ai.AddComponent<NavMeshAgent>().speed = 20;
		Transform[] waypoints = new Transform[4];
		// Four unseen waypoints stand along x 20 at z -300, -100, 100 and 300, and Seek and
		// LapHandler share this one array.
		for (int i = 0; i < waypoints.Length; i++) waypoints[i] = Solid("waypoint_" + i, "Untagged", new Vector3(20, 8.5f, -300 + i * 200), Vector3.one * 4, false).transform;
		Seek seek = ai.AddComponent<Seek>();
		seek.targets = waypoints;
		seek.timeToStart = 6.2f;
		ai.AddComponent<LapHandler>().lapTargets = waypoints;
		AI_ToPortal aiPortal = ai.AddComponent<AI_ToPortal>();
		aiPortal.startPoint = Solid("ai_portal_start", "Untagged", new Vector3(20, 8.5f, -200), Vector3.one * 4, false).transform;
		aiPortal.endPoint = Solid("ai_portal_end", "Untagged", new Vector3(20, 8.5f, -120), Vector3.one * 4, false).transform;
		GameObject group = Obj("override_group", "Untagged", new Vector3(20, 8.5f, 0));
		// The five override points alternate between x 20 and x 30, stand 20 apart along z from 0
		// to 80, and become children of override_group.
		for (int i = 0; i < 5; i++) Solid("override_" + i, "Untagged", new Vector3(20 + (i % 2) * 10, 8.5f, i * 20), Vector3.one * 4, false).transform.parent = group.transform;
		Manual_Override over = ai.AddComponent<Manual_Override>();
		over.overrideTargetGroups = new[] { group.transform };
		// The override run starts at override_0 and ends at override_4, both found by name after
		// the loop above made them.
		over.overrideStarts = new[] { GameObject.Find("override_0").transform };
		over.overrideEnds = new[] { GameObject.Find("override_4").transform };
		ai.AddComponent<BezierCurve>();
		// the racers' textures by the selected ship: the player's model, then the AI
		GameObject[] racers = { model, ai };
		for (int i = 0; i < racers.Length; i++)
		{
			// Both racers start with the monkey texture, and ChangeTexture gets 0 for the player's
			// model and 1 for the AI.
			racers[i].renderer.material.mainTexture = new Texture("monkey");
			Add<ChangeTexture>(racers[i]).playerNumber = i;
		}

		Add<BlackScreen>(Obj("BlackScreen", "Untagged", Vector3.zero));

		// Race and space stop here, and only the tutorial gets the text, the beacon, the tutorial
		// manager and its triggers.
		if (!tutorial) return;
		GameObject text = Obj("tutorial_text", "Untagged", Vector3.zero);
		hover_cam.text_tut = text.AddComponent<TextMesh>();
		hover_cam.usesText3D = true;
		GameObject beacon = Prefab(Solid("beacon", "Untagged", Vector3.zero, Vector3.one * 2));
		beacon.AddComponent<Trigger_Pickup_Point>().emitter = beacon.AddComponent<ParticleEmitter>();
		TutorialManager tut = player.AddComponent<TutorialManager>();
		tut.doUse = true;
		tut.messageDisplayTime = 2;
		tut.player = player;
		tut.cam = hoverCam.gameObject;
		tut.point_beacon = beacon.transform;
		// There are four beacon points at x -10 and x 10: two at height 5 and z -420, and two at
		// height 12 and z -400.
		tut.s2pb_1 = Obj("beacon_point_1", "Untagged", new Vector3(-10, 5, -420)).transform;
		tut.s2pb_2 = Obj("beacon_point_2", "Untagged", new Vector3(10, 5, -420)).transform;
		tut.s2pb_3 = Obj("beacon_point_3", "Untagged", new Vector3(-10, 12, -400)).transform;
		tut.s2pb_4 = Obj("beacon_point_4", "Untagged", new Vector3(10, 12, -400)).transform;
		hover.tutMan = tut;
		// Three more triggers stand at x -90: trigger_tutS5 at z -50, trigger_tutS6 at z 0 and
		// trigger_tutS7 at z 50.
		for (int i = 5; i <= 7; i++) Solid("trigger_tutS" + i, "trigger_tutS" + i, new Vector3(-90, 5, -300 + i * 50), new Vector3(10, 10, 2), false).collider.isTrigger = true;
	}

	static void Rails()
	{
		// The rails scene is bare: the track has no collider, nothing goes through Add, and only
		// the fly camera gets a target.
		GameObject track = Obj("race_track", "race_track", Vector3.zero);
		GameObject paddle = Obj("paddle", "Untagged", Vector3.zero);
		Camera hoverCam = MakeCamera("hover_camera", new Vector3(0, 10, -10));
		Camera flyCam = MakeCamera("fly_camera", new Vector3(-6, 0, 0));
		GameObject player = Solid("Player", "Player", Vector3.zero, Vector3.one);
		player.AddComponent<Rigidbody>();
		player.AddComponent<ShipControls_rails>();
		player.AddComponent<Move_Ship_Hover_Component_Rails>().transformPaddle = paddle.transform;
		player.AddComponent<Move_Ship_Fly_Component>();
		player.AddComponent<Trigger_ToPortal_Component>();
		player.AddComponent<Trigger_ToTrack_Component>();
		player.AddComponent<Track_Rail>().race_track = track.transform;
		player.AddComponent<BezierCurve>();
		Camera_Manager cams = player.AddComponent<Camera_Manager>();
		cams.hover_cam = hoverCam.gameObject.AddComponent<shipCamera_hover>();
		cams.fly_cam = flyCam.gameObject.AddComponent<shipCamera_fly>();
		cams.fly_cam.target = player.transform;
	}

	static void Menu()
	{
		MakeCamera("Main Camera", Vector3.zero);
		ButtonType[] types = { ButtonType.START, ButtonType.GRAPHICS, ButtonType.ABOUT, ButtonType.SETTINGS, ButtonType.QUIT };
		// Each button is its own object named after its type, stacked down from 0.8 in steps of
		// 0.15, from START at 0.8 to QUIT at 0.2.
		for (int i = 0; i < types.Length; i++) Button(Obj(types[i].ToString(), "Untagged", Vector3.zero), types[i], i, types.Length, new Vector2(0.5f, 0.8f - 0.15f * i));
	}

	static void Select()
	{
		Camera cam = MakeCamera("Main Camera", Vector3.zero);
		cam.gameObject.AddComponent<Animation>();
		RacerCategory[] racers = { RacerCategory.MONKEY, RacerCategory.DOG, RacerCategory.CAT, RacerCategory.BADGER };
		ShipSelectButton[] racerButtons = new ShipSelectButton[racers.Length];
		for (int i = 0; i < racers.Length; i++)
		{
			// The racers sit on a 2 by 2 grid at z 10: even i goes left at x -3, and i below 2
			// goes on top at y 1.5. MONKEY is top left and BADGER bottom right.
			GameObject racer = Solid(racers[i].ToString(), "Untagged", new Vector3(i % 2 == 0 ? -3 : 3, i < 2 ? 1.5f : -1.5f, 10), new Vector3(2, 2, 2));
			racer.renderer.material.mainTexture = new Texture(racers[i].ToString().ToLower());
			racerButtons[i] = racer.AddComponent<ShipSelectButton>();
			// Integer division gives the row, so i 3 gives (1, 1).
			racerButtons[i].position = new Vector2(i % 2, i / 2);
			racerButtons[i].character = racers[i];
			racerButtons[i].stage = StageCategory.NONE;
			racerButtons[i].setBounds = new Vector2(2, 2);
		}
		StageCategory[] stages = { StageCategory.ISLAND, StageCategory.SPACE, StageCategory.TUTORIAL };
		ShipSelectButton[] stageButtons = new ShipSelectButton[stages.Length];
		for (int i = 0; i < stages.Length; i++)
		{
			// The stage buttons sit in a row at y -4 and x -5, 0 and 5, and they start
			// unavailable.
			stageButtons[i] = Solid(stages[i].ToString(), "Untagged", new Vector3(-5 + 5 * i, -4, 10), new Vector3(2, 2, 2)).AddComponent<ShipSelectButton>();
			stageButtons[i].position = new Vector2(i, 0);
			stageButtons[i].stage = stages[i];
			stageButtons[i].setBounds = new Vector2(3, 1);
			stageButtons[i].available = false;
		}
		// The Enabler on the camera holds both button sets: the racer buttons to turn off and the
		// stage buttons to turn on.
		Enabler enabler = cam.gameObject.AddComponent<Enabler>();
		enabler.toEnable = stageButtons;
		enabler.toDisable = racerButtons;
		enabler.playAnimation = "camera_to_stages";
		// STAGE and FINISH share one screen spot. FINISH starts hidden, and the Enabler holds
		// STAGE as buttonOff and FINISH as buttonOn.
		MainMenu stage = Button(Obj("STAGE", "Untagged", Vector3.zero), ButtonType.STAGE, 0, 1, new Vector2(0.5f, 0.1f));
		stage.enabler = enabler;
		MainMenu finish = Button(Obj("FINISH", "Untagged", Vector3.zero), ButtonType.FINISH, 0, 1, new Vector2(0.5f, 0.1f));
		finish.visible = false;
		enabler.buttonOff = stage;
		enabler.buttonOn = finish;
	}
}
