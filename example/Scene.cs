// Unity's part: the scene that Unity would build from its scene files, built here in code with the
// game's real classes. Screens are inactive templates; every public field is wired and every
// button's target and message set to the handler it reaches.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Main is built inactive and switched on last, so its components wake only after every field
	/// below is set.
	/// </summary>
	public static void Build ()
	{
		GameObject main = Obj ("Main", null, false);
		main.AddComponent<PopupManager> ();
		// _prefabs is indexed by PREFAB_TYPE, so the title screen must come first and the game
		// second; ChangePrefab clones one of them and activates the clone.
		main.AddComponent<MainSystemManager> ()._prefabs = new[] { BuildTitle (), BuildGame () };
		// The AudioSource is added to the child before EffectAudio, whose Awake fetches it from
		// the same object. Enum.GetNames lists names by value, so when SOUND_TYPE runs 0, 1, 2...
		// clip i is named after type i, as Play indexes it.
		Add<AudioSource> ("effect", main).gameObject.AddComponent<EffectAudio> ()._clips = Clips (Enum.GetNames (typeof(SOUND_TYPE)));
		Add<AudioSource> ("bgm", main).gameObject.AddComponent<BgmAudio> ()._clips = Clips (Enum.GetNames (typeof(BGM_TYPE)));
		main.SetActive (true);
	}

	/// <summary>
	/// Title screen: start and shop buttons on the root, plus an inactive shop panel whose list
	/// holds one inactive row template.
	/// </summary>
	static GameObject BuildTitle ()
	{
		GameObject title = Obj ("Title", null, false);
		Title t = title.AddComponent<Title> ();
		// The start and shop messages go to the title object itself.
		Button ("start", title, title, "OnStart");
		Button ("shop_button", title, title, "OnShop");

		GameObject shop = Obj ("shop", title, false);
		Shop s = t._shop = shop.AddComponent<Shop> ();
		s._goldSeedText = Add<TextMesh> ("gold_seed", shop);
		Button ("back", shop, shop, "OnBack");
		// The row is an inactive template kept in _boxPrefab under "list"; the box fields below
		// point at the row's own children.
		GameObject row = s._boxPrefab = Obj ("row", Obj ("list", shop), false);
		AttributeBox box = row.AddComponent<AttributeBox> ();
		box._bgSprite = row.AddComponent<tk2dSlicedSprite> ();
		box._bgSprite.SetSprite ("list_bg");
		// Buy sends OnUpgrade to the shop, not to the row.
		box._button = Button ("buy", row, shop, "OnUpgrade");
		// This is the sprite that Button switched to "btn_yellow".
		box._buttonSprite = box._button.GetComponent<tk2dSprite> ();
		box._facebookObj = Sprite ("facebook", row).gameObject;
		box._facebookObj.SetActive (false);
		box._upgradeObj = Obj ("upgrade", row);
		box._iconSprite = Sprite ("icon", row);
		// Price and add texts sit under the "upgrade" object, so hiding that object hides both.
		box._priceText = Add<Text> ("price", box._upgradeObj);
		box._addText = Add<Text> ("add", box._upgradeObj);
		box._levelText = Add<Text> ("level", row);
		box._nameText = Add<Text> ("name", row);
		box._abilityText = Add<Text> ("ability", row);
		box._abilityText.gameObject.AddComponent<Outline> ();
		return title;
	}

	/// <summary>
	/// Game screen: HUD, alarm, count-in, field, water and three popups, each popup inactive until
	/// shown.
	/// </summary>
	static GameObject BuildGame ()
	{
		GameObject game = Obj ("Game", null, false);
		MergeGame g = game.AddComponent<MergeGame> ();
		GameObject hud = Obj ("hud", game);

		// One tutorial sprite for each TUTORIAL_TYPE below COUNT, named "tutorial_" plus the
		// lowercased type name.
		g._tutorialObj = new GameObject[(int)TUTORIAL_TYPE.COUNT];
		for (int iii = 0; iii < g._tutorialObj.Length; iii++) {
			g._tutorialObj [iii] = Sprite ("tutorial_" + ((TUTORIAL_TYPE)iii).ToString ().ToLower (), hud).gameObject;
		}
		// The order seed, scissors, solar flare sets the indexes of both _button and
		// _buttonSprite.
		g._button = new[] { Button ("seed", hud, game, "OnSeed"), Button ("scissors", hud, game, "OnScissors"), Button ("solar_flare", hud, game, "OnSolarFlare") };
		g._buttonSprite = Sprites (g._button);
		// Index 2 is the solar flare button from the line above, so the price text is made its
		// child.
		g._solarFlarePriceText = Add<TextMesh> ("price", g._button [2].gameObject);
		Button ("dustbin", hud, game, "OnDustbin");
		g._speedSprite = Button ("speed", hud, game, "OnSpeed").GetComponent<tk2dSprite> ();
		Button ("pause", hud, game, "OnPause");
		Button ("help", hud, game, "OnHelp");

		g._stageText = Add<Text> ("stage", hud);
		g._stageAnimation = g._stageText.gameObject.AddComponent<Animation> ();
		g._goldText = Add<Text> ("gold", hud);
		g._goldAnimation = g._goldText.gameObject.AddComponent<Animation> ();
		g._upgradeText = Add<Text> ("level", hud);
		g._upgradeAnimation = g._upgradeText.gameObject.AddComponent<Animation> ();
		g._percentText = Add<Text> ("percent", hud);
		g._damageText = Add<Text> ("damage", hud);
		g._damageSprite = Sprite ("damage_icon", hud).gameObject;
		g._timeText = Add<Text> ("time", hud);
		g._clockLine = Sprite ("clock_line", hud).gameObject;
		g._clockFast = Sprite ("clock_fast", hud).gameObject;
		g._waterCountText = Add<Text> ("water_count", hud);

		GameObject alarm = Obj ("alarm", game);
		AlarmLine a = alarm.AddComponent<AlarmLine> ();
		a._lineObj = Obj ("line", alarm, false);
		a._text = Add<Text> ("text", a._lineObj);

		// Kept inactive; Ready.Init switches it on, and Ready hides itself when the count reaches
		// zero.
		g._ready = Obj ("ready", game, false).AddComponent<Ready> ();
		g._ready._countText = Add<Text> ("count", g._ready.gameObject);

		g._plantsManager = BuildField (game);
		g._waterGenerator = BuildWater (game);

		GameObject pause = Obj ("pause", game, false);
		PausePopup p = g._pausePopup = pause.AddComponent<PausePopup> ();
		// Music and effect buttons both send OnMute to the popup, told apart by index 0 and 1, and
		// _soundSprites keeps that order.
		p._soundSprites = Sprites (Button ("music", pause, pause, "OnMute", 0), Button ("effect", pause, pause, "OnMute", 1));
		// Each on/off text is a child of its sound button, so _text and _textOutLine follow the
		// same order as _soundSprites.
		p._text = Array.ConvertAll (p._soundSprites, s => Add<Text> ("on_off", s.gameObject));
		p._textOutLine = Array.ConvertAll (p._text, t => t.gameObject.AddComponent<Outline> ());
		// Exit and resume message the game object, not the pause popup.
		p._buttonSprites = Sprites (Button ("exit", pause, game, "OnResult"), Button ("resume", pause, game, "OnResume"));

		GameObject result = Obj ("result", game, false);
		ResultPopup r = g._resultPopup = result.AddComponent<ResultPopup> ();
		r._stageText = Add<Text> ("stage", result);
		// One GoldSeedDirection is shared by the result popup and the game.
		GoldSeedDirection d = r._goldSeedDirection = g._goldSeedDirection = Obj ("gold_seed", result).AddComponent<GoldSeedDirection> ();
		d._animation = d.gameObject.AddComponent<Animation> ();
		d._goldSeedObj = Sprite ("icon", d.gameObject).gameObject;
		d._countText = Add<TextMesh> ("count", d.gameObject);
		Button ("exit", result, result, "OnExit");
		// Restart goes to the game, while exit goes to the result popup.
		Button ("restart", result, game, "OnReStart");

		GameObject help = Obj ("help", game, false);
		HelpPopup h = g._helpPopup = help.AddComponent<HelpPopup> ();
		h._messageText = Add<TextMesh> ("message", help);
		// Two inactive pages; the two "page" buttons send OnNext with index 0 or 1, and their
		// sprites become circles in that order.
		h.popups = new[] { Obj ("combine_page", help, false), Obj ("explain_page", help, false) };
		h.circles = Sprites (Button ("page", help, help, "OnNext", 0), Button ("page", help, help, "OnNext", 1));
		Button ("close", help, help, "OnClose");
		// Combine and explain boxes are inactive templates inside their pages, kept in the help
		// popup's template fields.
		CombineBox c = (h._combinBoxPrefab = Obj ("combine", h.popups [0], false)).AddComponent<CombineBox> ();
		c.plantSprite = new[] { Sprite ("plant", c.gameObject), Sprite ("plant", c.gameObject), Sprite ("plant", c.gameObject) };
		c.combineSprite = Sprite ("result", c.gameObject);
		ExplainBox e = (h._explainBoxPrefab = Obj ("explain", h.popups [1], false)).AddComponent<ExplainBox> ();
		e._indexText = Add<TextMesh> ("index", e.gameObject);
		e._explainText = Add<TextMesh> ("text", e.gameObject);
		return game;
	}

	static PlantsManager BuildField (GameObject game)
	{
		GameObject field = Obj ("field", game);
		PlantsManager m = field.AddComponent<PlantsManager> ();
		// 25 cells numbered so that index iii is column iii % 5 and row iii / 5; each cell is a
		// button without a sprite that sends OnTouch with its number to the field.
		for (int iii = 0; iii < 25; iii++) {
			Button (Obj ("cell" + iii, field), field, "OnTouch", iii);
		}
		// Inactive template that the field's pool clones; it carries its own sprite, animator,
		// button and two effect children.
		GameObject plant = m._plantPrefab = Obj ("plant", field, false);
		plant.AddComponent<tk2dSprite> ();
		// Plants() builds a new library on each call, so no two animators share one.
		plant.AddComponent<tk2dSpriteAnimator> ().Library = Plants ();
		Button (plant, field, "OnTouch", 0);
		Plant p = plant.AddComponent<Plant> ();
		p.powerUpEffect = Sprite ("power_up", plant).gameObject;
		p.mergeEffect = Sprite ("merge", plant).gameObject;

		// One piece for each MOVABLE_PLANT_TYPE value 0 to 2; an ALONE piece holds one plant slot
		// and any other two, with one animator child per slot.
		m._movablePlants = new MovablePlant[3];
		for (int iii = 0; iii < 3; iii++) {
			GameObject piece = Obj ("piece_" + ((MOVABLE_PLANT_TYPE)iii).ToString ().ToLower (), field, false);
			MovablePlant mp = m._movablePlants [iii] = piece.AddComponent<MovablePlant> ();
			mp._movableType = (MOVABLE_PLANT_TYPE)iii;
			mp._type = new int[mp._movableType == MOVABLE_PLANT_TYPE.ALONE ? 1 : 2];
			mp.animator = Array.ConvertAll (mp._type, t => Add<tk2dSpriteAnimator> ("plant", piece));
			Array.ForEach (mp.animator, an => an.Library = Plants ());
			// Touching a piece sends Reverse to the piece itself.
			Button (piece, piece, "Reverse", 0);
		}
		return m;
	}

	/// <summary>
	/// Water: the tap, an inactive sun with its flare hidden, and an inactive drop template with a
	/// health text.
	/// </summary>
	static WaterGenerator BuildWater (GameObject game)
	{
		GameObject water = Obj ("water", game);
		WaterGenerator w = water.AddComponent<WaterGenerator> ();
		w.tap = Sprite ("tap", water).gameObject;
		GameObject sun = Obj ("solar_flare", water, false);
		w.solarFlare = sun.AddComponent<SolarFlare> ();
		w.solarFlare._sprite = Sprite ("sun", sun);
		w.solarFlare._sunShineSprite = Sprite ("sun_shine", sun);
		w.solarFlare._solarFlare = Sprite ("flare", sun).gameObject;
		w.solarFlare._solarFlare.SetActive (false);
		w.waterPrefab = Obj ("drop", water, false);
		Water drop = w.waterPrefab.AddComponent<Water> ();
		drop._sprite = w.waterPrefab.AddComponent<tk2dSprite> ();
		drop._healthText = Add<TextMesh> ("health", w.waterPrefab);
		return w;
	}

	/// <summary>
	/// Clip index is plant * 3 + animation, named "&lt;plant&gt;_&lt;ani&gt;"; fps is 8 for IDLE,
	/// 12 for ATTACK and 16 for DIE. Index 5 gives plant 1 with DIE (5 / 3 = 1, 5 % 3 = 2) at 8 + 2
	/// * 4 = 16 fps.
	/// </summary>
	static tk2dSpriteAnimation Plants ()
	{
		tk2dSpriteAnimation library = new tk2dSpriteAnimation ();
		library.clips = new tk2dSpriteAnimationClip[(int)PLANT_TYPE.COUNT * 3];
		for (int iii = 0; iii < library.clips.Length; iii++) {
			string name = ((PLANT_TYPE)(iii / 3)).ToString ().ToLower () + "_" + ((ANI_TYPE)(iii % 3)).ToString ().ToLower ();
			library.clips [iii] = new tk2dSpriteAnimationClip { name = name, fps = 8 + iii % 3 * 4 };
		}
		return library;
	}

	/// <summary>
	/// Clips carry only a name, the lowercased enum name.
	/// </summary>
	static AudioClip[] Clips (string[] names)
	{
		return Array.ConvertAll (names, n => new AudioClip { name = n.ToLower () });
	}

	/// <summary>
	/// The active flag is set before parenting; an object made active still stays inactive in the
	/// hierarchy under an inactive parent.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.SetActive (active);
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	/// <summary>
	/// A new child named name carrying a new T.
	/// </summary>
	static T Add<T> (string name, GameObject parent) where T : Component, new()
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	/// <summary>
	/// The sprite drawn has the same name as the object.
	/// </summary>
	static tk2dSprite Sprite (string name, GameObject parent)
	{
		tk2dSprite sprite = Add<tk2dSprite> (name, parent);
		sprite.SetSprite (name);
		return sprite;
	}

	/// <summary>
	/// The object keeps the given name, but its sprite is switched to "btn_yellow".
	/// </summary>
	static tk2dButton Button (string name, GameObject parent, GameObject target, string message, int index = 0)
	{
		tk2dSprite sprite = Sprite (name, parent);
		sprite.SetSprite ("btn_yellow");
		return Button (sprite.gameObject, target, message, index);
	}

	/// <summary>
	/// Wires a button onto an existing object: the message goes to target, with index as the int
	/// argument that handlers such as PlantsManager.OnTouch take.
	/// </summary>
	static tk2dButton Button (GameObject obj, GameObject target, string message, int index)
	{
		tk2dButton button = obj.AddComponent<tk2dButton> ();
		button.targetObject = target;
		button.messageName = message;
		button.messageIndex = index;
		return button;
	}

	/// <summary>
	/// Each button's tk2dSprite, in argument order.
	/// </summary>
	static tk2dSprite[] Sprites (params tk2dButton[] buttons)
	{
		return Array.ConvertAll (buttons, b => b.GetComponent<tk2dSprite> ());
	}
}
