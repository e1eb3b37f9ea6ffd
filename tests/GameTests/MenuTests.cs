/*
 * Drives the built menu scene with simulated clicks, key presses and frame advances, then checks
 * prefs, outgoing external requests, shown textures and the levels loaded. Most tests build the
 * scene through Open and advance time with Host.Seconds so that screen transitions finish before
 * the next click. Requests pile up in ExternalInterfaceHandler's shared list, and Sent reads and
 * clears it, so each check on Sent covers only what happened since the previous call. m_level
 * holds the last level given to Host.LoadLevelHook, and tests set it back to -1 by hand before
 * they reopen the menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu scene as the example builds it (MenuScene), played through its buttons and the Escape key.
public class MenuTests : PlayTest
{
	/// <summary>
	/// -1 means no level load has been seen. The field outlives loop iterations inside a test, so
	/// loops set it back after each load they check.
	/// </summary>
	int m_level = -1;

	/// <summary>
	/// Sent clears this list, so tests take Requests.Last().callback before calling Sent.
	/// </summary>
	static List<ExternalInterfaceHandler.Request> Requests => ExternalInterfaceHandler.Instance.Requests;

	// Builds the menu and runs it until MainScreen has settled; a level that loads is noted.
	ScreenManager Open()
	{
		// The hook is set before Build so that a load made while the scene starts is recorded too.
		Host.LoadLevelHook = level => m_level = level;
		ScreenManager screens = MenuScene.Build();
		// StickUIManagerOpensMainScreenAtSceneStart shows MainScreen reaching Settled after one
		// frame plus 0.6 s; 0.7 s covers both.
		Host.Seconds(0.7f);
		return screens;
	}

	// A click, then frames until a change of screen has ended.
	static void Tap(string name)
	{
		ClickItem(name);
		// 1.2 s spans the old screen leaving and the new one entering fully: 0.6 s gets the new
		// screen into the scene, and 0.5 s more settles it.
		Host.Seconds(1.2f);
	}

	// A click on an item of the screen that enters now (the old screen has left, the new one still slides in).
	static void TapEarly(string name, string then)
	{
		ClickItem(name);
		// At 0.6 s the new screen exists but is still entering, so the click on then is expected
		// to be ignored. Callers wait about 0.5 s more before clicking for real.
		Host.Seconds(0.6f);
		ClickItem(then);
	}

	/// <summary>
	/// Instantiated screens carry the "(Clone)" suffix, and GameObject.Find only returns active
	/// objects, so this is true only while that screen is live.
	/// </summary>
	static bool On(string screen) => GameObject.Find(screen + "(Clone)") != null;

	// The requests sent since the last call, "type:data" each; forgets them.
	static string Sent()
	{
		// A request with empty data reads as "Show_Banner_Top_Ads:" with nothing after the colon.
		// Requests are joined in sending order, so checks also pin that order.
		string sent = string.Join(" ", Requests.Select(r => r.type + ":" + r.data));
		Requests.Clear();
		return sent;
	}

	// Pref values; a key holds an int or a float, and the other getter reads 0.
	static string Prefs(params string[] keys) => string.Join(" ", keys.Select(k => PlayerPrefs.GetInt(k) + PlayerPrefs.GetFloat(k)));

	// The names of the textures those GUITextures show.
	static string Shows(params string[] names) => string.Join(" ", names.Select(n => GameObject.Find(n).guiTexture.texture?.name));

	static string Text(string name) => GameObject.Find(name).guiText.text;

	/// <summary>
	/// This is the AudioSource that the tests expect to follow the MusicVolume pref.
	/// </summary>
	static float Volume => GameObject.Find("userCamera").GetComponent<AudioSource>().volume;

	[Fact]
	public void StickUIManagerOpensMainScreenAtSceneStart()
	{
		ScreenManager screens = MenuScene.Build();
		// Build alone does not open MainScreen; it appears only after a frame runs.
		Assert.False(On("MainScreen"));
		Host.Frame();
		MainScreen main = GameObject.Find("MainScreen(Clone)").GetComponent<MainScreen>();
		Host.Seconds(0.6f);
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, main.meState);
		// An unknown name leaves MainScreen in place and only writes the log line checked below.
		screens.LoadScreen("Nope");
		Host.Seconds(1.2f);
		Assert.True(On("MainScreen"));
		Assert.Contains("ScreenManager: no screen named Nope", Host.Log);
	}

	[Fact]
	public void MainScreenSetsPrefsOpensScreensAndSendsRequests()
	{
		MenuScene.Build();
		Host.Frames(2);
		// Two frames in, MainScreen is still entering, so this Escape must not request quit.
		Press(KeyCode.Escape); // still entering: ignored
		Host.Seconds(0.6f);
		Assert.False(Host.QuitRequested);
		Assert.Equal("Show_Banner_Top_Ads:", Sent());
		// These are the defaults written on first entry, for example GuideLines 2 and the rest 1.
		// Prefs adds GetInt to GetFloat, so each "1" may be either type.
		Assert.Equal("1 2 1 1 1 1 1", Prefs("Load_Time_Pool", "GuideLines", "MusicVolume", "gameSound", "Room_Selected", "StickPower", "SelectedTable"));
		Press(KeyCode.Escape);
		Assert.True(Host.QuitRequested);
		Assert.Equal("ApplicationQuit:", Sent());

		// Second entry: the player's choices stay, the match prefs are cleared, music 0 mutes, the full-screen ad shows.
		PlayerPrefs.SetInt("GuideLines", 1);
		PlayerPrefs.SetFloat("MusicVolume", 0);
		PlayerPrefs.SetInt("Network", 2);
		PlayerPrefs.SetFloat("magnitude", 3);
		Tap("SinglePlayer");
		Tap("Home");
		Assert.Equal("1 0 0 0", Prefs("GuideLines", "MusicVolume", "Network", "magnitude"));
		Assert.Equal(0, Volume);
		// The full-screen ad request appears only on returning to MainScreen. First entry sent
		// only the banner request.
		Assert.Equal("Send_Flurry:Exhinition_Pressed Show_Banner_Top_Ads: Show_FullScreen_Ads:", Sent());
		// Each tuple holds a button, the screen it opens and the request it sends. Settings sends
		// no Flurry event, so its prefix is empty.
		foreach((string button, string screen, string sent) in new[] { ("MultiPlayer", "MultiPlayerScreen", "Send_Flurry:MultiPlayer_Pressed "), ("SkillShots", "Stage", "Send_Flurry:SkillShots_Pressed "), ("Settings", "SettingsScreen", "") })
		{
			Tap(button);
			Assert.True(On(screen));
			Tap("Home");
			Assert.Equal(sent + "Show_Banner_Top_Ads:", Sent());
		}

		ClickItem("GameCenter");
		ClickItem("FaceBook");
		ClickItem("RemoveAds"); // answered unpaid: nothing changes
		// This is the callback of the RemoveAds purchase request, the last one sent. It must be
		// taken before Sent clears the list.
		ExternalRequestCallback pay = Requests.Last().callback;
		Assert.Equal("Show_Achievement: Send_Flurry:Achievement_Pressed Facebook: Send_Flurry:RemoveAds_Pressed InAppNonConsumable:1", Sent());
		Assert.NotNull(GameObject.Find("RemoveAds"));
		// A "true" answer removes the button, stores RemoveAds 1 and hides banners.
		pay(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", "true");
		Assert.Null(GameObject.Find("RemoveAds"));
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Equal("Hide_Banner_Ads: Send_Flurry:RemoveAds_Purchase_Completed", Sent());
		Tap("Settings");
		Tap("Home");
		// After re-entry the button stays gone, so MainScreen rebuilds it from the pref.
		Assert.Null(GameObject.Find("RemoveAds"));
		// Discards the requests from the Settings round trip.
		Sent();
		Tap("Supplies");
		Assert.True(On("Supplies"));
		Assert.Equal("Send_Flurry:Supplies_Pressed", Sent());
	}

	[Fact]
	public void SinglePlayerScreenPicksFacesAndDifficultyAndGoesHome()
	{
		Open();
		// Face_4 is clicked while SinglePlayerScreen is entering, so aiChar stays 0.
		TapEarly("SinglePlayer", "Face_4"); // still entering: ignored
		Assert.Equal(0, PlayerPrefs.GetInt("aiChar"));
		Host.Seconds(0.5f);
		string faces = "";
		for(int i = 1; i <= 4; i++)
		{
			ClickItem("Face_" + i);
			faces += Prefs("myChar", "aiChar") + ",";
		}
		// Traced per face: Face_1 gives myChar 0 and aiChar 1, Face_2 gives 1 and 2, Face_3 gives
		// 2 and 3. Face_4 gives 3 and 2, breaking the pattern of the first three.
		Assert.Equal("0 1,1 2,2 3,3 2,", faces);
		Press(KeyCode.Escape);
		Host.Seconds(1.2f);
		Assert.True(On("MainScreen"));
		Tap("SinglePlayer");
		Tap("Home");
		Assert.True(On("MainScreen"));
		string[] modes = { "EasyMode", "MediumMode", "HardMode" };
		for(int i = 0; i < 3; i++)
		{
			Tap("SinglePlayer");
			Sent();
			ClickItem(modes[i]);
			// Every difficulty loads level 2 with LevelToLoad 3. Difficult is 1, 2 and 3 for Easy,
			// Medium and Hard.
			Assert.Equal(2, m_level);
			Assert.Equal((i + 1) + " 3", Prefs("Difficult", "LevelToLoad"));
			Assert.Equal("Send_Flurry:" + modes[i] + "_Pressed", Sent());
			m_level = -1;
			// The hook only records the load, so the menu is rebuilt for the next mode.
			Open();
		}
	}

	[Fact]
	public void MultiPlayerScreenConnectsExchangesNumbersAndLoadsTheMatch()
	{
		Open();
		Tap("MultiPlayer");
		Tap("Home");
		Assert.True(On("MainScreen"));
		// Mode 1 is GameCenter and mode 2 is BlueTooth. The other button must be ignored once a
		// mode is chosen.
		foreach((int mode, string button, string other) in new[] { (1, "GameCenter", "BlueTooth"), (2, "BlueTooth", "GameCenter") })
		{
			Tap("MultiPlayer");
			Sent();
			// Nothing is drawn through GUI before a connection; afterwards the spinner is the only
			// GUI call.
			Assert.Empty(Host.GUICalls);
			ClickItem(button);
			Assert.True(Bonjour.Connected(mode));
			Assert.Equal(mode, PlayerPrefs.GetInt("Network"));
			Assert.Equal("Send_Flurry:" + button + "_Pressed", Sent());
			Host.Frames(2);
			Assert.Equal(0, PlayerPrefs.GetInt("Player"));
			// Player is still 0 after two frames and set on the third. sent marks that moment for
			// the delay checks below.
			Host.Frame(); // the third frame after connecting: numbers exchanged
			float sent = Time.time;
			Assert.NotEqual(0, PlayerPrefs.GetInt("Player"));
			Assert.NotNull(GameObject.Find("Waiting(Clone)"));
			GUICall spinner = Host.GUICalls.Single();
			Assert.Equal(new Rect(448, 384, 128, 128), spinner.rect);
			Assert.Equal("Loop", spinner.texture.name);
			ClickItem(other); // a mode is chosen: ignored
			ClickItem("Home");
			// The spinner's matrix changes between frames, so it is turning while the player
			// waits.
			Assert.NotEqual(spinner.matrix, Host.GUICalls.Single().matrix);
			Assert.Equal(mode, PlayerPrefs.GetInt("Network"));
			// While waiting, Home and the other mode send nothing and leave the screen and Network
			// unchanged.
			Assert.Equal("", Sent());
			Assert.True(On("MultiPlayerScreen"));
			if(mode == 2)
			{
				// No number from the peer yet: no match.
				PlayerPrefs.SetInt("Player", 0);
				Host.Seconds(6);
				Assert.Equal(-1, m_level);
				PlayerPrefs.SetInt("Player", 2);
				Host.Frame();
			}
			// Polls frame by frame for up to six seconds after the exchange; a match loads level
			// 3.
			while(m_level < 0 && Time.time < sent + 6)
				Host.Frame();
			Assert.Equal(3, m_level);
			if(mode == 1)
				Assert.InRange(Time.time - sent, 4.01f, 5.01f);
			m_level = -1;
			Open();
		}
	}

	[Fact]
	public void SettingsScreenSwitchesPrefsAndSellsSticksAndTables()
	{
		Open();
		TapEarly("Settings", "Music_On"); // still entering: toggles off and presses ignored
		ClickItem("Guide_Off");
		Host.Seconds(0.5f);
		Assert.Equal("2", Prefs("GuideLines"));
		Assert.NotNull(GameObject.Find("Music_On"));
		SettingsScreen settings = GameObject.Find("SettingsScreen(Clone)").GetComponent<SettingsScreen>();
		// Clicks one item and returns one key's value through Prefs.
		string After(string item, string key)
		{
			ClickItem(item);
			return Prefs(key);
		}
		// Music_On switches music to 0, sets the camera volume to 0 and shows the Off texture on
		// Music_Off.
		Assert.Equal("0", After("Music_On", "MusicVolume"));
		Assert.Equal(0, Volume);
		Assert.Equal("Off", Shows("Music_Off"));
		Assert.Equal("1", After("Music_Off", "MusicVolume"));
		Assert.Equal(1, Volume);
		Assert.Equal("0", After("Sound_On", "gameSound"));
		// Tutorial_On sets both TopToDownAn and HrtuteShow to 1, and Tutorial_Off sets both back
		// to 0.
		Assert.Equal("1 1", After("Tutorial_On", "TopToDownAn") + " " + Prefs("HrtuteShow"));
		Assert.Equal("0 0", After("Tutorial_Off", "TopToDownAn") + " " + Prefs("HrtuteShow"));
		Assert.Equal("1", After("Guide_Off", "GuideLines"));
		Assert.Equal("2", After("Guide_On", "GuideLines"));

		// Locked sticks and tables ask for their purchase, answered unpaid; a paid answer unlocks them.
		Sent();
		// At the start the 1x stick and the default table are selected, and the other sticks and
		// tables show their Lock texture.
		Assert.Equal("Selected Lock Lock TableSelected Lock Lock", Shows("1x_PowerStick", "2x_PowerStick/Lock", "3x_PowerStick/Lock", "DefaultTable", "BlueTable/Lock", "RedTable/Lock"));
		// Both items of a pair ask for the same product, so two identical requests go out. One
		// paid answer unlocks both, and the completion event is named by done.
		foreach((string a, string b, string product, string done) in new[] { ("2x_PowerStick", "3x_PowerStick", "3", "SkillShots"), ("BlueTable", "RedTable", "2", "Rooms") })
		{
			ClickItem(a);
			ClickItem(b);
			ExternalRequestCallback pay = Requests.Last().callback;
			Assert.Equal($"InAppNonConsumable:{product} InAppNonConsumable:{product}", Sent());
			// An unpaid click changes no selection: StickPower and SelectedTable stay 1.
			Assert.Equal("1 1", Prefs("StickPower", "SelectedTable"));
			pay(eEXTERNAL_REQ_TYPE.InAppNonConsumable, product, "true");
			Assert.Equal("Alpha Alpha", Shows(a + "/Lock", b + "/Lock"));
			Assert.Equal($"Send_Flurry:{done}_Purchase_Completed", Sent());
		}
		// The sticks map to powers 1, 1.2 and 1.3, and the user stick material's texture follows
		// the selection.
		foreach((string item, float power, string stick) in new[] { ("2x_PowerStick", 1.2f, "Stick2x"), ("1x_PowerStick", 1f, "Stick1x"), ("3x_PowerStick", 1.3f, "Stick3x") })
		{
			ClickItem(item);
			Assert.Equal(power, PlayerPrefs.GetFloat("StickPower"));
			Assert.Equal(stick, settings._userStickMaterial.mainTexture.name);
		}
		Assert.Equal("Normal Normal Selected", Shows("1x_PowerStick", "2x_PowerStick", "3x_PowerStick"));
		foreach((string item, int table) in new[] { ("BlueTable", 2), ("DefaultTable", 1), ("RedTable", 3) })
		{
			ClickItem(item);
			Assert.Equal(table, PlayerPrefs.GetInt("SelectedTable"));
		}
		Assert.Equal("Table Table TableSelected", Shows("DefaultTable", "BlueTable", "RedTable"));

		// Escape, and back: the screen starts from the prefs.
		Press(KeyCode.Escape);
		Host.Seconds(1.2f);
		Assert.True(On("MainScreen"));
		Tap("Settings");
		// The rebuilt screen shows the last choices from the prefs: sound off, the 3x stick, the
		// red table and both unlocks.
		Assert.Equal("Off Selected TableSelected Alpha Alpha", Shows("Sound_Off", "3x_PowerStick", "RedTable", "2x_PowerStick/Lock", "BlueTable/Lock"));
		Tap("Home");
		Assert.True(On("MainScreen"));
	}

	[Fact]
	public void StickSelectionScreenSellsAndSelectsPower()
	{
		Open();
		Tap("Supplies");
		Sent();
		StickSelectionScreen supplies = GameObject.Find("Supplies(Clone)").GetComponent<StickSelectionScreen>();
		Assert.Equal("Selected Lock Lock", Shows("1x_PowerStick", "2x_PowerStick/Lock", "3x_PowerStick/Lock"));
		// The 3x stick is locked, so the click sends a purchase request and leaves StickPower at
		// 1.
		ClickItem("3x_PowerStick"); // locked: a purchase request, answered unpaid
		ExternalRequestCallback pay = Requests.Last().callback;
		Assert.Equal("InAppNonConsumable:3", Sent());
		Assert.Equal(1, PlayerPrefs.GetFloat("StickPower"));
		pay(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", "true");
		Assert.Equal("Alpha Alpha", Shows("2x_PowerStick/Lock", "3x_PowerStick/Lock"));
		// The single product "3" unlocks both 2x and 3x, each stored under its own pref.
		Assert.Equal("1 1", Prefs("2x_PowerUnlocked", "3x_PowerUnlocked"));
		Assert.Equal("Send_Flurry:SkillShots_Purchase_Completed", Sent());
		foreach((string item, float power, string stick) in new[] { ("2x_PowerStick", 1.2f, "Stick2x"), ("3x_PowerStick", 1.3f, "Stick3x"), ("1x_PowerStick", 1f, "Stick1x") })
		{
			ClickItem(item);
			Assert.Equal(power, PlayerPrefs.GetFloat("StickPower"));
			Assert.Equal(stick, supplies._userStickMaterial.mainTexture.name);
		}
		Assert.Equal("Selected Normal Normal", Shows("1x_PowerStick", "2x_PowerStick", "3x_PowerStick"));
	}

	[Fact]
	public void RoomsScreenMarksTheSelectedRoom()
	{
		// Rooms has no button on MainScreen here, so it is opened straight through
		// ScreenManager.LoadScreen.
		Open().LoadScreen("Rooms");
		Host.Seconds(0.6f);
		ClickItem("Enter_Room2"); // still entering: ignored
		Host.Seconds(0.5f);
		RoomsScreen rooms = GameObject.Find("Rooms(Clone)").GetComponent<RoomsScreen>();
		// Room_Selected, then for rooms 1 and 2 the texture shown / the texture on pointing.
		string Rooms() => PlayerPrefs.GetInt("Room_Selected") + " " + Shows("Enter_Room1") + "/" + rooms._room1_ButtonManager._texHoverState.name + " " + Shows("Enter_Room2") + "/" + rooms._room2_ButtonManager._texHoverState.name;
		// Room 1 is selected by default. Choosing room 3 leaves both shown rooms in their
		// Select/SelectHover state.
		Assert.Equal("1 Selected/Selected Select/SelectHover", Rooms());
		ClickItem("Enter_Room2");
		Assert.Equal("2 Select/SelectHover Selected/Selected", Rooms());
		ClickItem("Enter_Room3");
		Assert.Equal("3 Select/SelectHover Select/SelectHover", Rooms());
		ClickItem("Enter_Room1");
		Assert.Equal("1 Selected/Selected Select/SelectHover", Rooms());
		// Back from Rooms leads to Supplies, not MainScreen.
		Tap("Back");
		Assert.True(On("Supplies"));
	}

	[Fact]
	public void LevelSelectionScreenPagesStagesWithStarsAndLocks()
	{
		Open();
		// Star counts use keys "Stage_{s}Level_{l}_stars". With "{s}_Level_{l}_Lock" at 1 the
		// level's lock shows Alpha, and level 1 of stage 1 shows Alpha without that key.
		PlayerPrefs.SetInt("Stage_1Level_1_stars", 3);
		PlayerPrefs.SetInt("Stage_1Level_2_stars", 1);
		PlayerPrefs.SetInt("1_Level_2_Lock", 1);
		PlayerPrefs.SetInt("Stage_2Level_1_stars", 2);
		PlayerPrefs.SetInt("2_Level_1_Lock", 1);
		Tap("SkillShots");
		// Page, arrows, background, then stars and lock of levels 1 and 2.
		string Page() => Text("Page") + " " + Text("Champion") + " " + Shows("Prvs", "Next", "LevelsBG", "Level_1/Star_1", "Level_1/Star_2", "Level_1/Star_3", "Level_1/Lock", "Level_2/Star_1", "Level_2/Star_2", "Level_2/Star_3", "Level_2/Lock");
		List<string> pages = new List<string> { Page() };
		foreach(string arrow in new[] { "Next", "Next", "Next", "Prvs", "Prvs", "Prvs" })
		{
			ClickItem(arrow);
			pages.Add(Page());
		}
		string first = "1/3 Sample Champion Set 1 Alpha Next Stage1 Star Star Star Alpha Star NoStar NoStar Alpha";
		string second = "2/3 Sample Champion Set 2 Previous Next Stage2 Star Star NoStar Alpha NoStar NoStar NoStar Lock";
		string last = "3/3 Sample Champion Set 3 Previous Alpha Stage3 NoStar NoStar NoStar Lock NoStar NoStar NoStar Lock";
		// Paging stops at the ends: a third Next stays on page 3 and a third Prvs stays on page 1.
		// The arrow for the blocked direction shows Alpha.
		Assert.Equal(new[] { first, second, last, last, second, first, first }, pages);
		Sent();
		// Stage 1's Level_3 has no _Lock pref, so the click keeps Stage, stores nothing and sends
		// nothing.
		Tap("Level_3"); // locked
		Assert.True(On("Stage"));
		Assert.Equal("", PlayerPrefs.GetString("Selected_Stage_Level") + Sent());
		Tap("Home");
		Assert.True(On("MainScreen"));
		Tap("SkillShots");
		Sent();
		Tap("Level_2");
		Assert.True(On("InitialScreen"));
		// The open Level_2 goes to InitialScreen, stores "stage_level" and hides the banner.
		Assert.Equal("1_2", PlayerPrefs.GetString("Selected_Stage_Level"));
		Assert.Equal("Hide_Banner_Ads:", Sent());
	}

	[Fact]
	public void InitialScreenShowsTheShotsAndStartsTheLevel()
	{
		// Each tuple holds a level, a room, the expected shot texts and LevelToLoad. Level 1 in
		// room 1 gives 4, and level 2 in room 2 gives 6.
		foreach((int level, int room, string shots, int load) in new[] { (1, 1, "3 Shots|2 Shots|1 Shot", 4), (2, 2, "4 Shots|3 Shots|2 Shots", 6) })
		{
			Open();
			PlayerPrefs.SetInt("1_Level_2_Lock", 1);
			PlayerPrefs.SetInt("Room_Selected", room);
			Tap("SkillShots");
			TapEarly("Level_" + level, "Let's Play"); // still entering: ignored
			Assert.Equal(-1, m_level);
			Host.Seconds(0.5f);
			// The "Clear In " prefix is stripped so that only the shot counts are compared.
			Assert.Equal("Stage 1|Skill Shot  #" + level + "|" + shots, string.Join("|", new[] { "StageText", "LevelText", "Shots_1", "Shots_2", "Shots_3" }.Select(Text)).Replace("Clear In ", ""));
			ClickItem("Let's Play");
			Assert.Equal(1, m_level);
			Assert.Equal(load, PlayerPrefs.GetInt("LevelToLoad"));
			m_level = -1;
		}
	}

	[Fact]
	public void RateGameAsksOnEveryFourthStartUntilRated()
	{
		// Each load rebuilds the menu, so every start runs the rating check again.
		Host.LoadLevelHook = level => MenuScene.Build();
		string asked = "";
		for(int start = 1; start <= 12; start++)
		{
			Application.LoadLevel(0);
			Host.Frames(2);
			ExternalInterfaceHandler.Request rate = Requests.SingleOrDefault(r => r.type == eEXTERNAL_REQ_TYPE.RateApplication);
			if(rate != null)
			{
				asked += start + " ";
				// Only the ask at start 8 gets a positive answer, and after it no further ask
				// comes at start 12.
				if(start == 8)
					rate.callback(rate.type, rate.data, "true");
			}
			Requests.Clear();
		}
		Assert.Equal("4 8 ", asked);
		// Pool3D_GameFinishTime has counted all 12 starts, and RatingNotCom is 1 after the
		// positive answer.
		Assert.Equal("12 1", Prefs("Pool3D_GameFinishTime", "RatingNotCom"));
	}
}
