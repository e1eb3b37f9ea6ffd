/*
 * Builds the menu scene in memory and returns its ScreenManager, whose _screenPrefabs list holds
 * one prefab for each screen. NewScreen makes each screen and resets the shared s_slot grid
 * counter, so the screens must be built one after another. It then adds a GUIItemButton for each
 * name given, and each builder fills the public fields its screen class reads. Place lays a
 * screen's own parts out on a five-column grid in viewport units, while parts made under an item
 * sit at that item's place and take no grid slot.
 */
using UnityEngine;

/// <summary>
/// The menu scene as the game has it: the camera with the music, the ScreenManager with a prefab for each
/// screen, RateGame, and the StickUIManager that opens MainScreen. Textures are blank placeholders.
/// </summary>
public static class MenuScene {
	
	/// <summary>
	/// Stages sizes the Stage screen's backgrounds and Levels its level buttons; together they give
	/// InitialScreen its Stages * Levels table.
	/// </summary>
	const int Stages = 3;
	const int Levels = 4;
	
	// Grid place of the next item of the screen being built.
	static int s_slot;
	
	public static ScreenManager Build () {
		GameObject camera = new GameObject("userCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		new GameObject("RateGame").AddComponent<RateGame>();
		// One material is handed to both the Settings and the Supplies screens, so both refer to
		// the same object.
		Material stick = new Material();
		ScreenManager manager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		// LoadScreen finds a screen only by its prefab's name and just logs an unknown one, so
		// these eight names are the only screens that can be shown.
		manager._screenPrefabs = new GameObject[] {
			NewScreen<MainScreen>("MainScreen", "SinglePlayer", "MultiPlayer", "Settings", "SkillShots", "Supplies", "GameCenter", "FaceBook", "RemoveAds").gameObject,
			NewScreen<SinglePlayerScreen>("SinglePlayerScreen", "Home", "Face_1", "Face_2", "Face_3", "Face_4", "EasyMode", "MediumMode", "HardMode").gameObject,
			MultiPlayer(), Settings(stick), Stage(), Supplies(stick), Rooms(), Initial()
		};
		new GameObject("StickUIManager").AddComponent<StickUIManager>()._screenToLoad = "MainScreen";
		return manager;
	}
	
	static GameObject MultiPlayer () {
		MultiPlayerScreen s = NewScreen<MultiPlayerScreen>("MultiPlayerScreen", "Home", "GameCenter", "BlueTooth");
		// The waiting panel is its own prefab, not a child of the screen, so it takes no grid
		// slot.
		s._waiting = Host.Prefab("Waiting");
		s._loopTexture = Image("Loop");
		s._loopRect = new Rect(0, 0, 128, 128);
		return s.gameObject;
	}
	
	static GameObject Settings (Material stick) {
		SettingsScreen s = NewScreen<SettingsScreen>("SettingsScreen", "Home", "Guide_On", "Guide_Off");
		s._onImage = Image("On");
		s._offImage = Image("Off");
		// The names end in "_On" so that GUIToggleButton turns the first click into an "_Off"
		// name.
		s._music = Toggle(s, "Music_On");
		s._sound = Toggle(s, "Sound_On");
		s._tutorial = Toggle(s, "Tutorial_On");
		s._musicToggle = s._music.gameObject;
		s._soundToggle = s._sound.gameObject;
		s._oneXpower = Item(s, "1x_PowerStick");
		s._twoXpower = Item(s, "2x_PowerStick");
		s._threeXpower = Item(s, "3x_PowerStick");
		// Placed under the item, the lock sits exactly on it and does not take a grid slot.
		s._twoX_lockGUI = Lock(s._twoXpower);
		s._threeX_lockGUI = Lock(s._threeXpower);
		s._selectionImage = Image("Selected");
		s._normalImage = Image("Normal");
		s._alphaImage = Image("Alpha");
		s._userStickMaterial = stick;
		s._normalStickTexture = Image("Stick1x");
		s._twoXpowerStickTexture = Image("Stick2x");
		s._threeXpowerStickTexture = Image("Stick3x");
		s._defaultTable = Item(s, "DefaultTable");
		s._blueTable = Item(s, "BlueTable");
		s._redTable = Item(s, "RedTable");
		s._blueTableLock = Lock(s._blueTable);
		s._redTableLock = Lock(s._redTable);
		s._tableSelectionImage = Image("TableSelected");
		s._tableUnSelectedImage = Image("Table");
		return s.gameObject;
	}
	
	static GameObject Supplies (Material stick) {
		StickSelectionScreen s = NewScreen<StickSelectionScreen>("Supplies");
		s._oneXpower = Item(s, "1x_PowerStick");
		s._twoXpower = Item(s, "2x_PowerStick");
		s._threeXpower = Item(s, "3x_PowerStick");
		s._twoX_lockGUI = Lock(s._twoXpower);
		s._threeX_lockGUI = Lock(s._threeXpower);
		s._selectionImage = Image("Selected");
		s._normalImage = Image("Normal");
		s._alphaImage = Image("Alpha");
		s._userStickMaterial = stick;
		s._normalStickTexture = Image("Stick1x");
		s._twoXpowerStickTexture = Image("Stick2x");
		s._threeXpowerStickTexture = Image("Stick3x");
		return s.gameObject;
	}
	
	static GameObject Stage () {
		LevelSelectionScreen s = NewScreen<LevelSelectionScreen>("Stage", "Home");
		s._nextButton = Button(s, "Next");
		s._previousButton = Button(s, "Prvs");
		// The arrows' images are the buttons' own GUITextures, so changing one restyles the button
		// itself.
		s._nextButtonImage = s._nextButton.guiTexture;
		s._previousButtonImage = s._previousButton.guiTexture;
		s._levelsBG = Place(s, "LevelsBG");
		s._levelPageText = Text(s, "Page");
		s._samleChampionText = Text(s, "Champion");
		s._alphaImage = Image("Alpha");
		s._nextImage = Image("Next");
		s._previousImage = Image("Previous");
		s._totalStages = Stages;
		s._levelBGImages = new Texture2D[Stages];
		for(int i = 0 ; i < Stages ; i++)
			s._levelBGImages[i] = Image("Stage" + (i + 1));
		// The first stage's background is shown until the screen changes it.
		s._levelsBG.texture = s._levelBGImages[0];
		Texture2D star = Image("Star"), noStar = Image("NoStar"), locked = Image("Lock"), hoverLocked = Image("HoverLocked"), hoverOpen = Image("HoverOpen");
		s._setStars = new SetStars[Levels];
		for(int i = 0 ; i < Levels ; i++)
		{
			// Home, Next, Prvs and LevelsBG take slots 0 to 3, so Level_1 takes slot 4 and Level_2
			// slot 5, the first place of the second row at x 0.1, y 0.75.
			GUIItemButton button = Button(s, "Level_" + (i + 1));
			SetStars stars = s._setStars[i] = button.gameObject.AddComponent<SetStars>();
			stars._myLevelButton = button;
			// Stars and the lock are children of the button, so they share its place and keep the
			// grid count for the next level button.
			stars._stars = new GUITexture[] { Place(button, "Star_1"), Place(button, "Star_2"), Place(button, "Star_3") };
			stars._lockGUITexture = Place(button, "Lock");
			stars._enableStar = star;
			stars._disableStar = noStar;
			stars._lockImage = locked;
			stars._hoverOnLockImage = hoverLocked;
			stars._hoverUnlockImage = hoverOpen;
			stars._alphaImage = s._alphaImage;
		}
		return s.gameObject;
	}
	
	static GameObject Rooms () {
		RoomsScreen s = NewScreen<RoomsScreen>("Rooms", "Back");
		s._room1_ButtonManager = Button(s, "Enter_Room1");
		s._room2_ButtonManager = Button(s, "Enter_Room2");
		s._room3_ButtonManager = Button(s, "Enter_Room3");
		s._room1_guiTexture = s._room1_ButtonManager.guiTexture;
		s._room2_guiTexture = s._room2_ButtonManager.guiTexture;
		s._room3_guiTexture = s._room3_ButtonManager.guiTexture;
		s._select_Image = Image("Select");
		s._select_HoverImage = Image("SelectHover");
		s._alreadySelect_Image = Image("Selected");
		return s.gameObject;
	}
	
	static GameObject Initial () {
		InitialScreen s = NewScreen<InitialScreen>("InitialScreen", "Let's Play");
		s._stage_text = Text(s, "StageText");
		s._level_text = Text(s, "LevelText");
		s._star_1_text = Text(s, "Shots_1");
		s._star_2_text = Text(s, "Shots_2");
		s._star_3_text = Text(s, "Shots_3");
		// Level l of each stage: 3 stars in l shots, 2 in l + 1, 1 in l + 2.
		s._stage_levels = new StarsAndShotsInfo[Stages * Levels];
		for(int i = 0 ; i < s._stage_levels.Length ; i++)
		{
			int level = i % Levels + 1;
			// For example i = 5 gives stage 5 / 4 + 1 = 2 and level 5 % 4 + 1 = 2, so "2_2" needs
			// 4, 3 and 2 shots for one, two and three stars.
			s._stage_levels[i] = new StarsAndShotsInfo { stage_level = (i / Levels + 1) + "_" + level, _shotsFor1Star = level + 2, _shotsFor2Star = level + 1, _shotsFor3Star = level };
		}
		return s.gameObject;
	}
	
	// A screen prefab whose root carries the screen class, with a GUIItemButton for each name.
	static T NewScreen<T> (string name, params string[] buttons) where T : GUIItemsManager {
		// Each screen's grid starts again at the top left.
		s_slot = 0;
		T screen = Host.Prefab(name).AddComponent<T>();
		foreach(string button in buttons)
			Button(screen, button);
		return screen;
	}
	
	// A GUITexture under parent: a screen's part at the next place of its grid, or a part of an item at the item's place.
	static GUITexture Place (Component parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		if(parent is GUIItemsManager)
			go.transform.localPosition = new Vector3(0.1f + 0.18f * (s_slot % 5), 0.9f - 0.15f * (s_slot++ / 5), 0f);
		GUITexture texture = go.AddComponent<GUITexture>();
		// Every part is 60 by 40 pixels, centred on its position, so Program clicks a button at
		// the middle of its screen rect.
		texture.pixelInset = new Rect(-30, -20, 60, 40);
		return texture;
	}
	
	static GUIItemButton Button (Component screen, string name) {
		return Place(screen, name).gameObject.AddComponent<GUIItemButton>();
	}
	
	// An item whose GUITexture the screen sets itself.
	static GUITexture Item (Component screen, string name) {
		GUITexture texture = Place(screen, name);
		// A plain GUIItems reports its clicks but never changes its texture, which is left to the
		// screen.
		texture.gameObject.AddComponent<GUIItems>();
		return texture;
	}
	
	// A settings toggle, off until the screen's entry ends.
	static GUIToggleButton Toggle (SettingsScreen screen, string name) {
		GUIToggleButton toggle = Place(screen, name).gameObject.AddComponent<GUIToggleButton>();
		toggle._texOnState = (Texture2D)screen._onImage;
		toggle._texOffState = (Texture2D)screen._offImage;
		// The toggle starts on the On image, matching its "_On" name.
		toggle.guiTexture.texture = screen._onImage;
		toggle.enabled = false;
		return toggle;
	}
	
	// A lock shown over an item until the screen finds it unlocked.
	static GUITexture Lock (GUITexture item) {
		GUITexture texture = Place(item, "Lock");
		texture.texture = Image("Lock");
		return texture;
	}
	
	static GUIText Text (Component screen, string name) {
		// A text has no GUITexture and takes no grid slot.
		GameObject go = new GameObject(name);
		go.transform.parent = screen.transform;
		return go.AddComponent<GUIText>();
	}
	
	static Texture2D Image (string name) {
		// Each texture is named so that the screens' images can be told apart.
		return new Texture2D(1, 1) { name = name };
	}
}
