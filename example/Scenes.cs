/*
 * Builds scenes in code for Engine. Start splits each name=value setting: a name matching a public
 * static field of PlayerData, PlayerActiveSkills, EndFightSystem or ConradScript is written into
 * that field, and anything else is kept as an option. Start then sets the build order, installs
 * Build as the scene builder, loads the scene and runs one frame. Build runs on every load. It
 * clears events, adds BGM, creates the scene's named objects with wired scripts, and registers the
 * actions Move can call. Str, Int and Float read options with defaults. Prefabs pass through
 * Engine.Prefab so they stay out of the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as the editor's scenes would hold it: the objects named as the
/// scripts look them up, the scripts wired as the inspector would. name=value options set what the
/// missing menus would have set in PlayerData (a field's name, or tower, unit, difficulty, muted,
/// gold, skillN, active, spearN; a list's entry as nameN), what the missing end fight would have
/// set in EndFightSystem and ConradScript's statics, and the scene's inspector data (waves,
/// maxNewWaves, level, range, delay, seed, conradHP).
/// </summary>
public static class Scenes
{
	/// <summary>What the buttons and pointer would call: "press NAME", "over NAME", "out NAME", while
	/// NAME shows.</summary>
	public static Dictionary<string, Action> events = new Dictionary<string, Action>();
	/// <summary>
	/// Options only Start clears, so a level loaded later still sees them.
	/// </summary>
	static Dictionary<string, string> options = new Dictionary<string, string>();
	/// <summary>
	/// The trailing index is split off before lookup, so "skill3=2" sets skillsLevel[3] to 2.
	/// </summary>
	static Dictionary<string, string> aliases = new Dictionary<string, string> {
		{ "tower", "myActualTower" }, { "unit", "myActualUnit" }, { "difficulty", "levelDifficulty" }, { "muted", "audioIsMuted" },
		{ "gold", "myActualGold" }, { "skill", "skillsLevel" }, { "active", "actualActiveSkill" }, { "spear", "explodingSpearStats" } };
	/// <summary>
	/// Base HP by enemy id 0 to 18, one entry per monster Monsters builds; the bosses, ids 14 and
	/// 15, get 60 and 100.
	/// </summary>
	static readonly float[] monsterHP = { 2, 3, 4, 5, 3, 8, 4, 10, 10, 5, 7, 6, 14, 14, 60, 100, 18, 8, 12 };

	public static void Start(string scene, params string[] settings)
	{
		options.Clear();
		foreach (string setting in settings)
		{
			// A setting without '=' throws on pair[1]; only the text between the first and second
			// '=' is kept as the value.
			string[] pair = setting.Split('=');
			// Fields are set before the scene builds, so a setting such as tower=CrystalTower
			// decides the tower sprite.
			if (!SetPlayerData(pair[0], pair[1])) options[pair[0]] = pair[1];
		}
		// The seed is set before the load, so random draws made by the scene repeat from run to
		// run.
		if (options.ContainsKey("seed")) UnityEngine.Random.seed = Int("seed", 0);
		// List order is the build index: ten named scenes first, so Level1 is index 10 and Level30
		// is 39.
		Engine.scenes = new List<string> { "MainMenu", "Intro", "CampaignMap", "Shop", "Achievements", "ConceptArts", "Tutorial", "Endless", "EndFight", "Test" };
		for (int i = 1; i <= 30; i++) Engine.scenes.Add("Level" + i);
		Engine.sceneBuilder = Build;
		Engine.Load(scene);
		// One frame runs every Start before the first move.
		Engine.Step();
	}

	static bool SetPlayerData(string name, string value)
	{
		// Leading letters are stripped, leaving the index: "spear1" gives "1", "gold" gives "".
		string index = name.TrimStart("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray());
		// The letters are the field name: "spear1" gives "spear", which the alias maps to
		// explodingSpearStats.
		string field = name.Substring(0, name.Length - index.Length);
		if (aliases.ContainsKey(field)) field = aliases[field];
		// Lookups go in this order; for ConradScript only public statics count, so its instance
		// fields are never matched.
		FieldInfo f = typeof(PlayerData).GetField(field) ?? typeof(PlayerActiveSkills).GetField(field) ?? typeof(EndFightSystem).GetField(field) ?? typeof(ConradScript).GetField(field, BindingFlags.Static | BindingFlags.Public);
		if (f == null) return false;
		if (index == "") f.SetValue(null, Parse(value, f.FieldType));
		else
		{
			// An indexed target is an array or a List, and an index past its end throws.
			IList list = (IList)f.GetValue(null);
			// The element type comes from the array or the generic argument, so
			// "LevelToDifficulty5=Hard" parses Hard as a GameDifficulty.
			list[int.Parse(index)] = Parse(value, list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0]);
		}
		return true;
	}

	static object Parse(string value, Type type)
	{
		// Enums parse by member name, others by Convert.ChangeType: "muted=true" becomes a bool
		// and "gold=50" an int.
		return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static string Str(string name, string otherwise) { return options.ContainsKey(name) ? options[name] : otherwise; }
	/// <summary>
	/// The default goes through ToString and back, so options and defaults are parsed the same way.
	/// </summary>
	static int Int(string name, int otherwise) { return int.Parse(Str(name, otherwise.ToString())); }
	static float Float(string name, float otherwise) { return float.Parse(Str(name, otherwise.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }

	static void Build(string name)
	{
		// Clearing drops the previous scene's moves.
		events.Clear();
		GameObject bgm = Make("BGM", 0, 0);
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BGMplayer>();
		// "Level12" gives 12.
		if (name.StartsWith("Level")) Level(int.Parse(name.Substring(5)));
		if (name == "Endless") Endless();
		if (name == "Achievements") AchievementsScreen();
		if (name == "ConceptArts") Gallery();
		if (name == "Tutorial") Tutorial();
		if (name == "Intro") Make("Intro", 0, 0).AddComponent<StartCampaign>();
		if (name == "Test") TestScene();
		if (name == "EndFight") EndFight();
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		// Set after parenting, so x and y are relative: Shot at (10, 0) under Unit at (0, 170)
		// sits at (10, 170).
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static Text Label(string name, GameObject parent = null)
	{
		return Make(name, 0, 0, parent).AddComponent<Text>();
	}

	static void Box(GameObject o, float width, float height, bool trigger)
	{
		Collider2D box = o.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		// Touches compares the centre distance with the summed half sizes, so size is the full
		// width and height.
		box.isTrigger = trigger;
	}

	/// <summary>Campaign level n: the battlefield and the scripted waves, '/' between waves.</summary>
	static void Level(int n)
	{
		PlayerData.ActualSelectedLevel = Int("level", n);
		// Waves are split on '/', ids on ','. Level 22 and 24 default to boss 14 in the second
		// wave, level 25 to boss 15, all others to "0,1/2,3".
		string[] waves = Str("waves", n == 22 || n == 24 ? "0,1/2,14" : n == 25 ? "0,2/15" : "0,1/2,3").Split('/');
		// "0,1/2,3" splits into two waves and passes 1, the default for maxNewWaves.
		Battlefield(waves.Length - 1);
		EnemyWavesSystem system = Make("EnemyWavesSystem", 0, 0).AddComponent<EnemyWavesSystem>();
		system.enemies = Monsters();
		// Twenty fields, monstersIds0 to monstersIds19, are filled by reflection; unused ones get
		// "", and a 21st wave is ignored.
		for (int i = 0; i < 20; i++) typeof(EnemyWavesSystem).GetField("monstersIds" + i).SetValue(system, i < waves.Length ? waves[i] : "");
	}

	static void Gallery()
	{
		Make("Concept1", 0, 0).AddComponent<Image>();
		ConceptArtSystem gallery = Make("ConceptArtSystem", 0, 0).AddComponent<ConceptArtSystem>();
		Make("NextConceptArt", 0, 0).AddComponent<Button>();
		Make("PrevConceptArt", 0, 0).AddComponent<Button>();
		// The buttons exist so that Move's presence and interactable checks pass; the events call
		// the gallery directly.
		events["press NextConceptArt"] = gallery.NextConceptArt;
		events["press PrevConceptArt"] = gallery.PrevConceptArt;
	}

	static void Tutorial()
	{
		Make("ConceptTutorial1", 0, 0).AddComponent<Image>();
		TutorialSystem tutorial = Make("TutorialSystem", 0, 0).AddComponent<TutorialSystem>();
		tutorial.NextButton = Make("Next", 0, 0);
		tutorial.PrevButton = Make("Prev", 0, 0);
		tutorial.NextButton.AddComponent<Button>();
		tutorial.PrevButton.AddComponent<Button>();
		events["press Next"] = tutorial.NextConceptArt;
		events["press Prev"] = tutorial.PrevConceptArt;
	}

	/// <summary>A clickable TestScene box at (0, 0), the timer's GUI text and a particle that
	/// destroys itself once played.</summary>
	static void TestScene()
	{
		GameObject test = Make("TestScene", 0, 0);
		// A 100 by 100 solid box at the origin, so "aim 0 0" then "click" sends it OnMouseDown.
		Box(test, 100, 100, false);
		test.AddComponent<TestScene>();
		Make("Timer", 0, 0).AddComponent<TimerScript>();
		GameObject particle = Make("Particle", 300, 0);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<AutoDestroy>();
	}

	/// <summary>Conrad at x 0 with his HP slider; Raanan's collider walks in from the left and on
	/// through him (the rest of the end fight is not in these files).</summary>
	static void EndFight()
	{
		GameObject conrad = Make("Conrad", 0, 0);
		Box(conrad, 40, 100, false);
		ConradScript script = conrad.AddComponent<ConradScript>();
		script.HP = Float("conradHP", 100);
		script.conradHpBar = Make("ConradHP", 0, 0).AddComponent<Slider>();
		// Raanan starts at x -150 and moves 50 units a second. Their 40-wide boxes touch once the
		// gap is under 40, at x -40, after 2.2 s.
		GameObject raanan = Make("Raanan", -150, 0);
		raanan.tag = "RaananCollider";
		Box(raanan, 40, 100, true);
		raanan.AddComponent<MovementScript>().speed = new Vector2(50, 0);
	}

	/// <summary>The twelve icons, red until shown as owned.</summary>
	static void AchievementsScreen()
	{
		// All twelve icons start with the red mark.
		for (int i = 1; i <= 12; i++) Make("Achievement" + i, 0, 0).AddComponent<Image>().sprite = (Sprite)Resources.Load("Achievements/redMark", typeof(Sprite));
		Make("Show", 0, 0).AddComponent<Button>();
		Make("Reset", 0, 0).AddComponent<Button>();
		events["press Show"] = Achievements.SetAchievements;
		events["press Reset"] = Achievements.ResetAchievementsIcons;
	}

	/// <summary>Endless mode: the battlefield, the budget waves and the background they change.</summary>
	static void Endless()
	{
		// One wave, so maxNewWaves defaults to 1.
		TowerScript tower = Battlefield(1);
		Make("BackGround", 300, 0).AddComponent<Renderer>().material = (Material)Resources.Load("EndlessBkg/Bkg0", typeof(Material));
		EndlessMode mode = Make("EndlessMode", 700, 0).AddComponent<EndlessMode>();
		mode.enemies = Monsters();
		mode.menuAfterEnd = tower.menuAfterEnd;
		// Continue and Next30 sit under the end menu, which starts hidden.
		Make("Continue", 0, 0, tower.menuAfterEnd).AddComponent<Button>();
		Make("Next30", 0, 0, tower.menuAfterEnd).AddComponent<Button>();
		events["press Continue"] = mode.ContinueWaves;
		events["press Next30"] = mode.Nex30Waves;
	}

	/// <summary>What campaign and endless levels share: the level is some hundreds of units wide,
	/// the tower on the left, the spawners on the right.</summary>
	static TowerScript Battlefield(int waves)
	{
		Make("Quad", 300, 0);
		foreach (string name in new string[] { "Wave", "Gold", "Score", "PerfectWave", "100Accuracy" }) Label(name);
		Label("EnemiesNumber").gameObject.AddComponent<TestInformationLeve>();
		Slider slider = Make("HealthBar", 0, 0).AddComponent<Slider>();
		Make("Button", 0, 0).AddComponent<Button>();
		Make("Checkmark", 0, 0).AddComponent<Image>();
		GameObject menu = Make("MenuAfterEnd", 0, 0);
		foreach (string name in new string[] { "Koniec", "Time", "Killed", "Accuracy", "Coins", "Perfect", "Congrats", "ScoreEnd", "WavesEnd", "TowerHPEnd" }) Label(name, menu);
		menu.transform.FindChild("Congrats").GetComponent<Text>().text = "Congratulations!";
		// Hidden from the start; Objects skips it and every child while inactive.
		menu.SetActive(false);

		GameObject tower = Make("Tower", 0, 0);
		// Sprite by the tower enum's name, else LightWoodenTower, as for TowerType.None when no
		// tower= is given.
		tower.AddComponent<SpriteRenderer>().sprite = (Sprite)(Resources.Load("Towers/" + PlayerData.myActualTower, typeof(Sprite)) ?? Resources.Load("Towers/LightWoodenTower", typeof(Sprite)));
		Box(tower, 60, 300, false);
		TowerScript script = tower.AddComponent<TowerScript>();
		script.menuAfterEnd = menu;
		script.koniec = menu.transform.FindChild("Koniec").GetComponent<Text>();
		script.healthBarSlider = slider;
		script.tower = tower;
		script.maxNewWaves = Int("maxNewWaves", waves);
		// Defaults: effect range 200, delay 5.
		script.towerSpecialEffectRange = Float("range", 200);
		script.towerSpecialEffectDelay = Float("delay", 5);
		script.towerPoisonEffect = Make("PoisonEffect", 0, 0, tower);
		script.towerFireEffect = Make("FireEffect", 0, 0, tower);
		script.towerIceEffect = Make("IceEffect", 0, 0, tower);
		foreach (GameObject effect in new GameObject[] { script.towerPoisonEffect, script.towerFireEffect, script.towerIceEffect }) effect.SetActive(false);
		GameObject pauseMenu = Make("PauseMenu", 0, 0);
		Make("Resume", 0, 0, pauseMenu).AddComponent<Button>();
		pauseMenu.SetActive(false);
		// Pause and Resume both call PauseGame; only the menu's visibility differs.
		events["press Button"] = () => { script.PauseGame(); pauseMenu.SetActive(true); };
		events["press Resume"] = () => { script.PauseGame(); pauseMenu.SetActive(false); };

		// The tower spans x -30 to 30 and the spikes 50 to 70. A 40-wide monster walking left
		// touches the spikes below x 90, before the tower below x 50.
		GameObject spikes = Make("Spikes", 60, 0);
		Box(spikes, 20, 200, true);
		spikes.AddComponent<SpikesSkill>();

		GameObject unit = Make("Unit", 0, 170);
		unit.AddComponent<Animator>();
		unit.AddComponent<UnitScript>();
		GameObject shot = Make("Shot", 10, 0, unit);
		shot.AddComponent<WeaponScript>().shotPrefab = Arrow().transform;
		ShotScript aim = shot.AddComponent<ShotScript>();
		// Hovering the pause button is routed to the shot's ShotScript.
		events["over Button"] = aim.MouseOverButton;
		events["out Button"] = aim.MouseLeaveButton;

		// Spawners stand on the right, x 600 to 700; the flying one is 100 higher.
		Make("SmallSpawner", 600, 0);
		Make("AntSpawner", 600, 0);
		Make("FlyingMonsterSpawner", 600, 100);
		Make("Tripod1Spawner", 620, 0);
		Make("Tripod2Spawner", 640, 0);
		Make("ExecSpawner", 660, 0);
		Make("Boss1Spawner", 700, 0);
		Make("Boss2Spawner", 700, 0);
		return script;
	}

	static GameObject Arrow()
	{
		GameObject arrow = Make("Arrow", 0, 0);
		arrow.AddComponent<SpriteRenderer>();
		Box(arrow, 10, 4, true);
		arrow.AddComponent<ShotScript>().damage = 1;
		arrow.AddComponent<MovementScript>();
		arrow.AddComponent<ArrowRotator>().arrowRottationTime = 0.1f;
		// Not playing on awake, so IsAlive stays false until Play.
		Make("Explosion", 0, 0, arrow).AddComponent<ParticleSystem>().playOnAwake = false;
		return Engine.Prefab(arrow);
	}

	/// <summary>One prefab for each enemy id; 14 and 15 are the bosses.</summary>
	static GameObject[] Monsters()
	{
		GameObject[] enemies = new GameObject[19];
		for (int id = 0; id < 19; id++)
		{
			bool boss = id == 14 || id == 15;
			GameObject monster = Make("Monster" + id, 0, 0);
			monster.tag = "Monster";
			monster.AddComponent<SpriteRenderer>();
			monster.AddComponent<Animator>();
			// Bosses get an 80 by 120 box, others 40 by 60.
			Box(monster, boss ? 80 : 40, boss ? 120 : 60, false);
			HealthScript health = monster.AddComponent<HealthScript>();
			health.HP = monsterHP[id];
			// Integer division: ids 0 to 4 deal 1, 5 to 9 deal 2, id 15 deals 4.
			health.attackDamage = 1 + id / 5;
			// Gold and score are both 1 + id / 3, so id 7 pays 3 of each.
			health.gold = health.score = 1 + id / 3;
			// The ternary binds first: bosses walk at 30, others at 40 + 5·(id % 5), so id 7 walks
			// at 50.
			health.speed = new Vector2(boss ? 30 : 40 + 5 * (id % 5), 0);
			if (boss) Boss(monster);
			enemies[id] = Engine.Prefab(monster);
		}
		return enemies;
	}

	static void Boss(GameObject boss)
	{
		boss.GetComponent<HealthScript>().imBoss = true;
		BossScript script = boss.AddComponent<BossScript>();
		script.shakeAmt = 5;
		script.enemies = new GameObject[] { SmallBug(0), SmallBug(1) };
		boss.AddComponent<FreezeBeamEffect>();
		boss.AddComponent<MonsterSpecialSkill>();
		// Beam hangs under BeamShooter, whose rotation Show reads as the beam's angle.
		GameObject shooter = Make("BeamShooter", -40, 40, boss);
		Make("Beam", 0, 0, shooter).AddComponent<SpriteRenderer>();
	}

	static GameObject SmallBug(int id)
	{
		GameObject bug = Make("SmallBug" + id, 0, 0);
		bug.AddComponent<Animator>();
		Box(bug, 20, 20, false);
		// No HealthScript here; Show reports the bug through SmallBugScript.
		bug.AddComponent<SmallBugScript>();
		return Engine.Prefab(bug);
	}
}
