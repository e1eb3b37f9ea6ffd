using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Skill-shot levels played through the frame loop: cue ball at (0,0,-5) aimed along +z, a target ball cut at
// 0.6 to its right (4:3 split), the forbidden ball to its left, side cushions at x = +-8.5.
public class ArcadeTests : PlayTest
{
	GameObject white, target;
	int loads;
	UserControl2 uc;
	GamePlayArcade gp;
	Camera cam;

	static GameObject Obj(string name, Vector3 pos, params Type[] types)
	{
		GameObject go = Make(name, null, types);
		go.transform.position = pos;
		return go;
	}

	GameObject Box(int layer, string tag, float x, float z, float w, float d)
	{
		GameObject go = Obj("box", new Vector3(x, layer == 11 ? -1 : -0.5f, z), typeof(BoxCollider));
		((BoxCollider)go.collider).size = new Vector3(w, layer == 11 ? 1 : 2, d);
		go.layer = layer;
		go.tag = tag;
		return go;
	}

	static GameObject Ball(string name, string tag, Vector3 pos)
	{
		GameObject go = Obj(name, pos, typeof(SphereCollider), typeof(Rigidbody));
		go.tag = tag;
		go.rigidbody.drag = 3;
		return go;
	}

	// A screen prefab: its manager, and its items in a row at the top.
	static GameObject Screen(string name, Type type, params string[] items)
	{
		GameObject s = Host.Prefab(name);
		s.AddComponent(type);
		for(int i = 0; i < items.Length; i++)
		{
			GameObject it = Make(items[i], s, typeof(GUITexture), typeof(GUIItemButton));
			it.transform.position = new Vector3(0.2f + 0.3f * i, 0.8f, 0);
			it.guiTexture.pixelInset = new Rect(-40, -20, 80, 40);
		}
		return s;
	}

	// The arcade scene (level 4) as the game would have it.
	void Build()
	{
		Box(11, "Untagged", 0, 0, 16, 24);
		GameObject board = Box(0, "board", 8.5f, 0, 1, 26);
		Box(0, "board", -8.5f, 0, 1, 26);
		Box(0, "board", 0, 12.5f, 16, 1);
		Box(0, "board", 0, -12.5f, 16, 1);
		white = Ball("whiteball", "Untagged", new Vector3(2, 0, 2));
		target = Ball("target", "ball", new Vector3(0.6f, 0, 0));
		GameObject[] balls = { white, target, Ball("ai", "AIBall", new Vector3(-3, 0, -5.6f)) };
		cam = Obj("userCamera", Vector3.zero, typeof(Camera)).camera;
		GameObject top = Obj("topCamera", new Vector3(0, 30, 0), typeof(Camera));
		top.transform.eulerAngles = new Vector3(90, 0, 0);
		Obj("hiddenpoint", Vector3.zero);
		Make("LevelManager", null, typeof(LevelManager));

		GameObject finish = Screen("LevelFinishScreen", typeof(Arcade_Level_Finish), "Next", "Restart", "Menu");
		Arcade_Level_Finish f = finish.GetComponent<Arcade_Level_Finish>();
		f._enableStar = new Texture2D(1, 1);
		f._starGUITexture = new GUITexture[3];
		for(int i = 0; i < 3; i++)
		{
			f._starGUITexture[i] = Make("Star", finish, typeof(GUITexture)).guiTexture;
			ParticlesManager p = Make("Particles", finish, typeof(ParticlesManager)).GetComponent<ParticlesManager>();
			p.transform.position = new Vector3(0.5f, 0.5f, 0);
			p._starsToCheck = i + 1;
			p._delay = 1;
			p._fireworks = Host.Prefab("Fireworks" + (i + 1));
		}
		GameObject initial = Screen("InitialScreen", typeof(InitialScreen), "Let's Play");
		InitialScreen ini = initial.GetComponent<InitialScreen>();
		ini._stage_text = Make("Stage", initial, typeof(GUIText)).guiText;
		ini._level_text = Make("Level", initial, typeof(GUIText)).guiText;
		ini._stage_levels = new StarsAndShotsInfo[0];
		GameObject pause = Screen("Pause", typeof(PauseButton), "PauseButton");
		pause.GetComponent<PauseButton>().turMsg = new[] { "RightToLeftHand", "TopToDown" };
		GameObject sm = Make("ScreenManager", null, typeof(ScreenManager), typeof(StickUIManager));
		sm.GetComponent<ScreenManager>()._screenPrefabs = new[] { pause, Screen("PauseScreen", typeof(PauseScreen), "Resume", "Restart", "Menu"),
			Screen("FoulScreen", typeof(ArcadeFoulScreen)), Screen("LevelFailedScreen", typeof(Arcade_Level_Failed), "Restart", "Menu"), finish, initial };
		sm.GetComponent<StickUIManager>()._screenToLoad = "Pause";

		// Scripts whose Awake reads inspector fields: built inactive, filled in, then activated.
		GameObject pivot = Make("Stick_pivotcenter", null);
		pivot.SetActive(false);
		uc = Make("User_stick", pivot, typeof(UserControl2)).GetComponent<UserControl2>();
		uc.enabled = false;
		Make("stick", uc.gameObject, typeof(Renderer));
		GameObject gm = Make("GameManager", null);
		gm.SetActive(false);
		gp = gm.AddComponent<GamePlayArcade>();
		ArcadeGameHandler h = gm.AddComponent<ArcadeGameHandler>();
		h._stage_levels = new[] { new StarsAndShotsInfo { stage_level = "1_2", _shotsFor1Star = 3, _shotsFor2Star = 2, _shotsFor3Star = 1 } };
		gp.stick = pivot;
		gp.maincamera = cam.gameObject;
		gp.topCamera = top;
		gp.whiteball = white;
		gp.allballs = balls;
		gp.userControl = uc;
		gp.distance = 20;
		gp.camFwdspeed = 1;
		gp.start_Ball_startpos = new Vector3(0, 0, -5);
		uc.line = Obj("line", Vector3.zero, typeof(Renderer)).transform;
		uc.line2 = Obj("line2", Vector3.zero, typeof(Renderer)).transform;
		uc.mainLine = Obj("mainLine", Vector3.zero, typeof(Renderer)).transform;
		uc.testBall = Obj("testBall", Vector3.zero, typeof(Renderer));
		uc.midPlane = uc.leftPlane = uc.rightPlane = Obj("plane", Vector3.zero).transform;
		uc.control = gp;
		uc.ignoreLayer = ~0;
		uc.boundryCollider = board.collider;
		uc._arcadeHandler = h;
		uc._cueBallManager = white.AddComponent<CueBallManager>();
		uc.mainStickParent = pivot.transform;
		uc.horizontalHand = Host.Prefab("RightToLeftHand");
		uc.TopToDownAn = Host.Prefab("TopToDown");
		uc.stickHit = new AudioClip();
		pivot.SetActive(true);
		gm.SetActive(true);
	}

	// Opens the arcade scene for level "1_2" and lets the cue ball be placed.
	void Play(int frames = 60)
	{
		PlayerPrefs.SetString("Selected_Stage_Level", "1_2");
		Host.LoadLevelHook = level => { if(level == 4) { loads++; Build(); } };
		Application.LoadLevel(4);
		Host.Frames(frames);
	}

	// Press, one frame held at the end point, release.
	static void Drag(float x, float y, float dx, float dy)
	{
		Host.MousePosition = new Vector3(x, y, 0);
		Host.MouseButton = true;
		Host.Frame();
		Host.MousePosition += new Vector3(dx, dy, 0);
		Host.Frame();
		Host.MouseButton = false;
		Host.Frame();
	}

	// A press on the table and a pull of that many pixels down.
	static void Shoot(float pixels) { Drag(512, 300, 0, -pixels); }

	static void Until(Func<bool> done)
	{
		for(int i = 0; i < 900 && !done(); i++)
			Host.Frame();
		Assert.True(done());
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	// Waits for the screen to show and settle.
	static void Settle(string screen)
	{
		Until(() => Find(screen + "(Clone)") != null && Find(screen + "(Clone)").GetComponent<GUIItemsManager>().meState == eGUI_ITEMS_MANAGER_STATE.Settled);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " " + actual);
	}

	// The camera looks at the cue ball from the level's distance.
	void Framed()
	{
		Assert.Equal(20, Vector3.Distance(cam.transform.position, white.transform.position), 2);
		Near((white.transform.position - cam.transform.position).normalized, cam.transform.forward);
	}

	static int Sent(string data) { return ExternalInterfaceHandler.Instance.Requests.Count(r => r.data == data); }

	[Fact]
	public void PlacesCueBallThenHandsBackAfterShot()
	{
		Play(5);
		// A pull while the camera still moves does nothing: the stick is not handed over yet.
		Shoot(150);
		Assert.False(uc.enabled);
		Host.Seconds(2);
		Assert.Equal(new Vector3(0, 0, -5), white.transform.position);
		Assert.Equal(Vector3.zero, white.rigidbody.velocity);
		Framed();
		Near(new Vector3(20, 0, 0), cam.transform.eulerAngles);
		Assert.False(white.rigidbody.isKinematic);
		Assert.True(white.rigidbody.useGravity && uc.enabled && Find("stick").renderer.enabled);
		Transform pivot = Find("Stick_pivotcenter").transform;
		Assert.Equal(0.6f, Vector3.Distance(pivot.position, white.transform.position), 3);
		Assert.True(pivot.position.z < -5.5f);

		Shoot(11);
		Host.Frames(20);
		Assert.True(gp.ballhitflag && !uc.controlflag && white.rigidbody.velocity.magnitude > 0.1f);
		Until(() => uc.controlflag);
		Assert.False(gp.ballhitflag);
		Assert.True(white.rigidbody.velocity.magnitude < 0.1f);
		Framed();
		Assert.Equal(0, uc.stickShiftdistance);
		Host.Frame();
		Assert.Equal(0.6f, Vector3.Distance(pivot.position, white.transform.position), 3);
		Assert.True(pivot.position.z < white.transform.position.z && Find("stick").renderer.enabled);
	}

	[Fact]
	public void AimGuidesTopViewSpinAndCushion()
	{
		Play();
		Transform pivot = Find("Stick_pivotcenter").transform;
		// Aimed at the target ball: ghost ball at the contact, the cue ball's and the target's paths.
		Near(new Vector3(0, 0, -0.8f), uc.testBall.transform.position);
		Near(new Vector3(-0.8f, 0, 0.6f), uc.line.forward);
		Near(target.transform.position, uc.line2.position);
		Near(new Vector3(0.6f, 0, 0.8f), uc.line2.forward);
		// A drag off the table turns camera and stick a quarter turn, at the right cushion.
		Drag(512, 700, 225, 0);
		Assert.Equal(90, cam.transform.eulerAngles.y, 3);
		Assert.Equal(90, pivot.eulerAngles.y, 3);
		Near(new Vector3(7.5f, 0, -5), uc.testBall.transform.position);
		Near(Vector3.left, uc.line.forward);
		Near(new Vector3(100, 100, 100), uc.line2.position);
		// The corner switches to the top view and back.
		Camera top = Find("topCamera").camera;
		Click(new Vector3(1000, 20, 0));
		Assert.True(top.enabled && !cam.enabled && uc.activateTopCamera);
		Click(new Vector3(1000, 20, 0));
		Assert.True(!top.enabled && cam.enabled && !uc.activateTopCamera);
		// The spin widget (bottom left) moves the stick tip right.
		Drag(68, 68, 40, 0);
		Near(new Vector3(40 / 15000f, 0, 0), uc.transform.localPosition);
		Assert.Equal(90, cam.transform.eulerAngles.y, 3);
		// A cushion shot comes back off the cushion.
		Shoot(150);
		Until(() => white.rigidbody.velocity.x < 0);
		Near(Vector3.left, white.rigidbody.velocity.normalized);
		Assert.InRange(white.transform.position.x, 7, 8);
	}

	[Fact]
	public void PullStrikeContactAndTutorials()
	{
		Play();
		Assert.NotNull(Find("RightToLeftHand(Clone)"));
		// Too short a pull is cancelled.
		Shoot(5);
		Host.Frame();
		Assert.True(uc.controlflag);
		Assert.Equal(Vector3.zero, white.rigidbody.velocity);
		// A press on the table swaps the hand for the pull tutorial; a long pull is held at 0.15.
		Host.MousePosition = new Vector3(512, 300, 0);
		Host.MouseButton = true;
		Host.Frame();
		Assert.Null(Find("RightToLeftHand(Clone)"));
		Assert.NotNull(Find("TopToDown(Clone)"));
		Host.MousePosition = new Vector3(512, 0, 0);
		Host.Frame();
		Assert.Equal(-0.15f, uc.transform.localPosition.z);
		Host.MouseButton = false;
		Host.Frames(2);
		Assert.Null(Find("TopToDown(Clone)"));
		Near(Vector3.forward, white.rigidbody.velocity.normalized);
		Assert.Equal(47.25f, white.rigidbody.velocity.magnitude, 3);
		// At the contact the target takes 0.8 of the speed along the line of centres, the cue ball 0.6 across it.
		Until(() => uc._cueBallManager.m_collsionCount == 1);
		Near(new Vector3(0.6f, 0, 0.8f), target.rigidbody.velocity.normalized);
		Near(new Vector3(-0.8f, 0, 0.6f), white.rigidbody.velocity.normalized);
		Assert.Equal(4 / 3f, target.rigidbody.velocity.magnitude / white.rigidbody.velocity.magnitude, 4);
		Until(() => uc.controlflag);
		Assert.Null(Find("RightToLeftHand(Clone)"));
		Assert.Null(Find("TopToDown(Clone)"));
	}

	// A full pull pushed back near the start strikes with the pull that is left (0.02), not the full pull's power.
	[Fact]
	public void PullPushedBackStrikesWithThePullLeft()
	{
		Play();
		Host.MousePosition = new Vector3(512, 300, 0);
		Host.MouseButton = true;
		Host.Frame();
		Host.MousePosition = new Vector3(512, 0, 0);
		Host.Frame();
		Host.MousePosition = new Vector3(512, 26, 0);
		Host.Frame();
		Assert.Equal(-0.02f, uc.transform.localPosition.z, 4);
		Host.MouseButton = false;
		Host.Frames(2);
		Assert.Equal(6.3f, white.rigidbody.velocity.magnitude, 3);
	}

	// Restart reloads the scene with the level kept, Menu loads the menu scene, Next stays in the scene.
	void Pressed(string button, int menu)
	{
		int before = loads;
		ClickItem(button);
		Assert.Equal(before + (button == "Restart" ? 1 : 0), loads);
		Assert.Equal(button == "Menu" ? menu : 4, Application.loadedLevel);
		Assert.Equal(button == "Next" ? "1_3" : "1_2", PlayerPrefs.GetString("Selected_Stage_Level"));
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Play();
		ClickItem("PauseButton");
		Assert.Null(Find("RightToLeftHand(Clone)"));
		Assert.False(uc.enabled || gp.enabled);
		Until(() => Find("PauseScreen(Clone)") != null);
		Host.Frame();
		Assert.Equal(1, ExternalInterfaceHandler.Instance.Requests.Count(r => r.type == eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads));
		// Resume before the screen has settled is ignored; no aim while paused.
		ClickItem("Resume");
		Drag(512, 700, 225, 0);
		Settle("PauseScreen");
		Assert.Equal(0, cam.transform.eulerAngles.y);
		ClickItem("Resume");
		Settle("Pause");
		Assert.True(uc.enabled && gp.enabled);
		Drag(512, 700, 225, 0);
		Assert.Equal(90, cam.transform.eulerAngles.y, 3);
		// Paused mid-roll, the balls stand still and stop spinning; resumed, the shot goes on from there with its
		// spin and meets the target at the aimed contact, which gives it 0.8 of the speed that the cue ball brings.
		Drag(512, 700, -225, 0);
		Shoot(60);
		Host.Frames(3);
		Vector3 spin = white.rigidbody.angularVelocity;
		ClickItem("PauseButton");
		Vector3 paused = white.transform.position;
		Host.Seconds(2);
		Assert.Equal(paused, white.transform.position);
		Assert.Equal(Vector3.zero, white.rigidbody.angularVelocity);
		Settle("PauseScreen");
		ClickItem("Resume");
		Assert.InRange(white.rigidbody.angularVelocity.magnitude / spin.magnitude, 0.99f, 1);
		Vector3 rolling = Vector3.zero;
		for(int i = 0; i < 300 && uc._cueBallManager.m_collsionCount == 0; i++)
		{
			rolling = white.rigidbody.velocity;
			Host.Frame();
		}
		Assert.True(Vector3.Distance(new Vector3(0, 0, -0.8f), white.transform.position) < 0.3f);
		Assert.Equal(0.8f * rolling.magnitude * (1 - 3 * Time.deltaTime), target.rigidbody.velocity.magnitude, 3);
		foreach(string button in new[] { "Restart", "Menu" })
		{
			Settle("Pause");
			ClickItem("PauseButton");
			Settle("PauseScreen");
			Pressed(button, 1);
		}
		Assert.Null(Find("GameManager"));
	}

	[Fact]
	public void FoulThenLevelFailed()
	{
		foreach(string button in new[] { "Restart", "Menu" })
		{
			Play();
			// Aimed a quarter turn left, at the forbidden ball.
			Drag(512, 700, -225, 0);
			Shoot(150);
			Until(() => Find("FoulScreen(Clone)") != null);
			Assert.False(uc.enabled);
			float shown = Time.time;
			Until(() => Find("LevelFailedScreen(Clone)") != null);
			Assert.InRange(Time.time - shown, 1, 1.6f);
			// Restart before the screen has settled is ignored.
			Host.Frame();
			ClickItem("Restart");
			Host.Seconds(3);
			Assert.Equal(1, Sent("Level 2 Failed"));
			Pressed(button, 0);
			ExternalInterfaceHandler.Instance.Requests.Clear();
		}
	}

	[Fact]
	public void LevelFailsPastOneStarShotCount()
	{
		Play();
		for(int i = 0; i < 3; i++)
		{
			Assert.Null(Find("LevelFailedScreen(Clone)"));
			Shoot(11);
			Until(() => uc.controlflag);
		}
		Until(() => Find("LevelFailedScreen(Clone)") != null);
		Assert.Equal(0, uc._cueBallManager.m_collsionCount);
	}

	[Fact]
	public void LevelClearedInTwoShots()
	{
		foreach(string button in new[] { "Restart", "Menu", "Next" })
		{
			Play();
			// The first shot stops short of the target ball, the second cuts it: 2 stars.
			Shoot(11);
			Until(() => uc.controlflag);
			Shoot(150);
			Settle("LevelFinishScreen");
			Assert.Equal(2, PlayerPrefs.GetInt("Stage_1Level_2_stars"));
			Assert.Equal(1, PlayerPrefs.GetInt("1_Level_3_Lock"));
			Arcade_Level_Finish f = Find("LevelFinishScreen(Clone)").GetComponent<Arcade_Level_Finish>();
			Assert.Equal(new[] { true, true, false }, f._starGUITexture.Select(t => t.texture == f._enableStar));
			Assert.Equal(1, Sent("Level 2 Finish"));
			// The 2-star fireworks go off once after their delay, the 3-star ones not.
			Assert.Null(Find("Fireworks2(Clone)"));
			Host.Seconds(1);
			GameObject fireworks = Find("Fireworks2(Clone)");
			Assert.NotNull(fireworks);
			Assert.Null(Find("Fireworks3(Clone)"));
			UnityEngine.Object.Destroy(fireworks);
			Host.Seconds(1);
			Assert.Null(Find("Fireworks2(Clone)"));
			Pressed(button, 0);
			ExternalInterfaceHandler.Instance.Requests.Clear();
		}
		Settle("InitialScreen");
		Assert.Equal("Skill Shot  #3", Find("InitialScreen(Clone)").GetComponent<InitialScreen>()._level_text.text);
	}
}
