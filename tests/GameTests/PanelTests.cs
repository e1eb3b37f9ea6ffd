using System.Linq;
using UnityEngine;
using Xunit;

// In-game panels: UnPauseItems, SinglePlayerUIHandler with GameControl/MultiPlayerControl, the messages, the tutorials.
public class PanelTests : PlayTest
{
	static readonly Texture N = new Texture2D(1, 1), P = new Texture2D(1, 1);
	static readonly Texture[] Chars = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
	SinglePlayerUIHandler h;
	GameControl gc;
	MultiPlayerControl mc;
	UserControl2 uc;

	// An item 60 square at layout (x, y) (a child: its offset), sliding in from 200 to the left, out to y 700.
	static SinglePlayerGUIItems It(string name, int type, float x, float y, params SinglePlayerGUIItems[] kids)
	{
		return new SinglePlayerGUIItems { itemName = name, type = type, normalImage = N, onPressImage = P, imageToDraw = N,
			charImage = Chars, rect = new Rect(x - 200, y, 60, 60), destRect = new Rect(x, y, 60, 60),
			removeRect = new Rect(x, 700, 60, 60), animationSpeed = 600, _arrGUIChildItems = kids };
	}

	// A panel prefab: five portrait slots with a portrait child each (items 0-4), then the items given.
	static GameObject Panel(string name, params SinglePlayerGUIItems[] items)
	{
		GameObject p = Host.Prefab(name);
		p.AddComponent<UnPauseItems>().item = Enumerable.Range(0, 5)
			.Select(i => It("Face", 1, 600, 90 * i, It("Face", 1, 0, 0))).Concat(items).ToArray();
		return p;
	}

	static UnPauseItems Show(GameObject prefab)
	{
		UnPauseItems u = ((GameObject)Object.Instantiate(prefab)).GetComponent<UnPauseItems>();
		Host.Frame();
		return u;
	}

	static bool Has(string name) { return GameObject.Find(name) != null; }

	// The pointer at a layout point on the 1024x768 screen (layout 768x576, GUI y from the top).
	static Vector3 At(float x, float y) { return new Vector3(x * 4 / 3f, 768 - y * 4 / 3f, 0); }

	// The scene of an offline (3, 5) or network (4, 8) level.
	void Scene(int level)
	{
		if(level < 3)
			return;
		GameObject g = Make(level % 2 == 1 ? "1AGameControl" : "MultiPlayerUIHandler", null), off = Make("Off", null);
		off.SetActive(false);
		h = g.AddComponent<SinglePlayerUIHandler>();
		h.gameControl = gc = g.AddComponent<GameControl>();
		h.multiControl = mc = g.AddComponent<MultiPlayerControl>();
		gc.usercontrol = mc._userControl = uc = off.AddComponent<UserControl2>();
		gc._gamePlay = off.AddComponent<GamePlayArcade>();
		h.unpausePanel = gc._unpausePanel = mc._unpausePanel = Panel("UnpausePanel", It("Pause", 0, 100, 100),
			It("Ring", 1, 100, 300, It("SwitchCamera", 0, 10, 20)));
		h.pausePanel = Panel("PausePanel");
		h.ballInHand = Host.Prefab("BallInHand");
		h.confirmPanel = Host.Prefab("ConfirmPanel");
		h.oppBreak = Host.Prefab("OppBreak");
		gc._ballPanel = mc._ballPanel = Host.Prefab("BallPanel");
		mc._waitingPanel = Host.Prefab("Waiting");
		h.cam = Make("TopCam", null, typeof(Camera)).camera;
		h.mainCam = Make("MainCam", null, typeof(Camera)).camera;
		h.mainCam.enabled = false;
	}

	void Load(int level, int network = 0, int player = 0)
	{
		PlayerPrefs.SetInt("Network", network);
		PlayerPrefs.SetInt("Player", player);
		Bonjour.Connect(5, 1);
		Host.LoadLevelHook = Scene;
		Application.LoadLevel(level);
		Host.Frames(2);
	}

	// The control panel slides in; a click in its first second is ignored; the pressed texture shows under the
	// pointer; a click after it pauses the game; the panel slides out and goes after removeTime.
	[Fact]
	public void ControlPanelButtonPausesAfterFirstSecondThenLeaves()
	{
		Load(3);
		gc.LoadUnpausePanel();
		Host.Frames(2);
		UnPauseItems u = GameObject.Find("UnpausePanel(Clone)").GetComponent<UnPauseItems>();
		Assert.InRange(u.item[5].rect.x, -99, 99);
		Host.Seconds(0.3f);
		Assert.Equal(u.item[5].destRect, u.item[5].rect);
		Click(At(130, 130));
		Assert.False(gc.pause || Has("PausePanel(Clone)"));
		Assert.Same(P, u.item[5].imageToDraw);
		Host.Seconds(0.6f);
		Click(At(130, 130));
		Assert.True(gc.pause && !uc.enabled && Has("PausePanel(Clone)"));
		Host.Seconds(0.4f);
		Assert.InRange(u.item[5].rect.y, 101, 699);
		Host.Seconds(0.5f);
		Assert.False(Has("UnpausePanel(Clone)"));
	}

	// A ring's child button with a positive y offset takes a press; a spinning child ring turns nothing drawn after it.
	// Escape on each panel: ignored in its first second, then sent once (Pause, Resume, Home, Home).
	[Fact]
	public void RingChildTakesPressAndEscapeSendsOnce()
	{
		Load(5);
		Show(gc._unpausePanel);
		Host.Seconds(0.4f);
		Click(At(140, 310));
		Assert.True(h.mainCam.enabled && !h.cam.enabled);
		SinglePlayerGUIItems ring = It("Ring", 1, 100, 300, It("Spin", 1, 0, 0), It("Knob", 1, 60, 0));
		ring._arrGUIChildItems[0].animationType = ring._arrGUIChildItems[0].rotationDirection = 1;
		Show(Panel("Rings", ring, It("Next", 1, 300, 300)));
		Assert.Equal(1, Host.GUICalls.Count(c => !c.matrix.Equals(Matrix4x4.identity)));
		foreach(string n in new[] { "UnpausePanel", "PausePanel", "YouWon", "YouLost" })
		{
			Load(3);
			gc.pause = n == "PausePanel";
			Show(Panel(n));
			Press(KeyCode.Escape);
			Assert.Equal(n == "PausePanel", gc.pause);
			Host.Seconds(1);
			Press(KeyCode.Escape);
			Assert.Equal(n == "UnpausePanel", gc.pause);
			Assert.Equal(n.StartsWith("You") ? 1 : 3, Application.loadedLevel);
			bool p = gc.pause = !gc.pause;
			Press(KeyCode.Escape);
			Assert.Equal(p, gc.pause);
		}
	}

	// Portraits follow myChar and aiChar offline, Player in network play; a type-2 message slides in and out.
	[Fact]
	public void PortraitsFollowPrefsAndMessageSlidesThrough()
	{
		Load(3);
		PlayerPrefs.SetInt("myChar", 1);
		PlayerPrefs.SetInt("aiChar", 2);
		Assert.Same(Chars[1], Show(Panel("PausePanel")).item[4].imageToDraw);
		Assert.Same(Chars[1], Show(Panel("YouWon")).item[3].imageToDraw);
		Assert.Same(Chars[2], Show(Panel("YouLost")).item[3].imageToDraw);
		Assert.Same(Chars[1], Show(Panel("UserChance")).item[0]._arrGUIChildItems[0].imageToDraw);
		Assert.Same(Chars[2], Show(Panel("aiChance")).item[0]._arrGUIChildItems[0].imageToDraw);
		PlayerPrefs.SetInt("Network", 1);
		PlayerPrefs.SetInt("Player", 2);
		Assert.Same(Chars[2], Show(Panel("PausePanel")).item[4].imageToDraw);
		Assert.Same(Chars[1], Show(Panel("M_AIChance")).item[0]._arrGUIChildItems[0].imageToDraw);
		UnPauseItems m = Show(Panel("Foul", It("Msg", 2, 100, 100)));
		Host.Seconds(0.3f);
		Assert.Equal(100, m.item[5].rect.x);
		Host.Seconds(0.4f);
		Assert.InRange(m.item[5].rect.x, -59, 99);
		Host.Seconds(0.2f);
		Assert.False(Has("Foul(Clone)"));
	}

	// Offline: the start panels, a foul, Pause (tutorials closed), Resume, Confirm (ball panel once groups are
	// assigned), SwitchCamera both ways, Retry, Home.
	[Fact]
	public void HandlerRunsTheOfflineGame()
	{
		Load(3);
		Assert.True(Has("BallInHand(Clone)") && Has("ConfirmPanel(Clone)"));
		Object.Destroy(GameObject.Find("BallInHand(Clone)"));
		Host.Frame();
		h.OnFoulLoadPanel();
		Assert.True(h.putBall && Has("BallInHand(Clone)"));
		Make("SpinMessage(Clone)", null);
		h.UIHandler("Pause");
		Host.Frame();
		Assert.True(gc.pause && !uc.enabled && Has("PausePanel(Clone)") && !Has("SpinMessage(Clone)"));
		h.UIHandler("Resume");
		Assert.True(!gc.pause && uc.enabled && Has("UnpausePanel(Clone)"));
		Object.Destroy(GameObject.Find("UnpausePanel(Clone)"));
		Host.Frame();
		h.UIHandler("Confirm");
		Assert.True(gc._gamePlay.setCameraflag && !h.putBall && Has("UnpausePanel(Clone)") && !Has("BallPanel(Clone)"));
		gc.groupAsigned = true;
		h.UIHandler("Confirm");
		Assert.True(Has("BallPanel(Clone)"));
		h.UIHandler("SwitchCamera");
		Assert.True(h.mainCam.enabled && !h.cam.enabled);
		h.UIHandler("SwitchCamera");
		Assert.True(h.cam.enabled && !h.mainCam.enabled);
		h.UIHandler("Retry");
		Host.Frame();
		Assert.False(Has("PausePanel(Clone)"));
		Assert.Equal(3, Application.loadedLevel);
		h.UIHandler("Home");
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	// Network: the breaker's and the waiter's start panels; Escape pauses through "MultiPlayerUIHandler" with the
	// countdown drawn; Resume; Retry before the game is over (ignored), then a request and the rematch; the countdown
	// runs out; Home; a lost connection.
	[Fact]
	public void HandlerRunsTheNetworkGame()
	{
		Load(8, 1, 1);
		Assert.True(Has("BallInHand(Clone)") && Has("ConfirmPanel(Clone)") && !Has("OppBreak(Clone)"));
		Load(4, 1, 2);
		Assert.True(Has("OppBreak(Clone)") && !Has("ConfirmPanel(Clone)"));
		h.UIHandler("Confirm");
		Host.Seconds(1);
		Press(KeyCode.Escape);
		Assert.False(uc.enabled);
		Host.Seconds(1);
		Assert.Equal("8", Host.GUICalls.Last().text);
		h.UIHandler("Resume");
		Host.Frame();
		Assert.True(uc.enabled && Has("BallPanel(Clone)") && Has("UnpausePanel(Clone)"));
		Assert.DoesNotContain(Host.GUICalls, c => c.what == "Label");
		h.UIHandler("Retry");
		Assert.False(Has("Waiting(Clone)"));
		mc.isGameOver = true;
		h.UIHandler("Retry");
		Assert.True(Has("Waiting(Clone)") && Bonjour.IsRequestReceived(1));
		h.UIHandler("Retry");
		Host.Frames(2);
		Assert.True(Application.loadedLevel == 4 && !Has("Waiting(Clone)") && Has("OppBreak(Clone)"));
		h.UIHandler("Pause");
		Host.Seconds(8.5f);
		Assert.Equal(4, Application.loadedLevel);
		Host.Seconds(1);
		Assert.True(Application.loadedLevel == 1 && !Bonjour.Connected(1) && PlayerPrefs.GetInt("Player") == 0);
		Load(4, 1, 2);
		h.UIHandler("Home");
		Host.Frame();
		Assert.True(Application.loadedLevel == 1 && !Bonjour.Connected(1));
		Load(4, 1, 2);
		Bonjour.Disconnect(1);
		Host.Frame();
		Assert.True(Application.loadedLevel == 1 && PlayerPrefs.GetInt("Network") == 0);
	}

	// On a screen under 480 wide the font still scales; the banner slides in, holds, slides out and goes.
	[Fact]
	public void AchievementBannerSlidesInHoldsAndLeaves()
	{
		Screen.SetResolution(320, 240, true);
		AchievmentMessages a = Host.Prefab("Achievement").AddComponent<AchievmentMessages>();
		a.rect = a.bgRect = a.removeRect = a.bgremoveRect = new Rect(-300, 0, 300, 60);
		a.destRect = a.bgDestRect = new Rect(100, 0, 300, 60);
		a.removeTime = 1;
		a.style = new GUIStyle { fontSize = 30 };
		a = ((GameObject)Object.Instantiate(a.gameObject)).GetComponent<AchievmentMessages>();
		Host.Seconds(0.5f);
		Assert.Equal(20, a.style.fontSize);
		Assert.InRange(a.rect.x, -299, 99);
		Host.Seconds(1);
		Assert.Equal(a.destRect, a.rect);
		Host.Seconds(1.4f);
		Assert.Equal(100, a.rect.x);
		Host.Seconds(0.5f);
		Assert.InRange(a.rect.x, -299, 99);
		Host.Seconds(0.7f);
		Assert.False(Has("Achievement(Clone)"));
	}

	// The message slides in, waits two seconds, slides out, spawns onRemoveLoad and goes.
	[Fact]
	public void AnimatedMessageSlidesThroughAndLoadsNext()
	{
		AnimatedMessage m = Host.Prefab("Message").AddComponent<AnimatedMessage>();
		m.rect = new Rect(1024, 100, 300, 100);
		m.destRect = new Rect(400, 100, 300, 100);
		m.removeRect = new Rect(-300, 100, 300, 100);
		m.onRemoveLoad = Host.Prefab("Next");
		m = ((GameObject)Object.Instantiate(m.gameObject)).GetComponent<AnimatedMessage>();
		Host.Seconds(0.5f);
		Assert.InRange(m.rect.x, 401, 1023);
		Host.Seconds(0.6f);
		Assert.Equal(m.destRect, m.rect);
		Host.Seconds(1.8f);
		Assert.Equal(400, m.rect.x);
		Host.Seconds(0.5f);
		Assert.InRange(m.rect.x, -299, 399);
		Assert.False(Has("Next(Clone)"));
		Host.Seconds(1);
		Assert.True(Has("Next(Clone)") && !Has("Message(Clone)"));
	}

	// The hand slides to its place and on out; a removeTime shorter than the slide waits for it; the next
	// tutorial loads at the start, or at the end for RightToLeftHand.
	[Fact]
	public void TutorialHandSlidesOutAndLoadsNext()
	{
		foreach(string n in new[] { "TopToDown", "RightToLeftHand" })
		{
			TuTorial t = Host.Prefab(n).AddComponent<TuTorial>();
			t.rect = new Rect(0, 0, 50, 50);
			t.destRect = new Rect(200, 200, 50, 50);
			t.removeRect = new Rect(600, 600, 50, 50);
			t.removeTime = 1;
			t.loadAnother = Host.Prefab(n + "Next");
			t = ((GameObject)Object.Instantiate(t.gameObject)).GetComponent<TuTorial>();
			Host.Frame();
			bool r = n == "RightToLeftHand";
			Assert.Equal(!r, Has(n + "Next(Clone)"));
			Host.Seconds(1);
			Assert.Equal(600, r ? t.destRect.x : t.destRect.y);
			Host.Seconds(1);
			Assert.True(Has(n + "(Clone)"));
			Assert.Equal(!r, Has(n + "Next(Clone)"));
			Host.Seconds(1.1f);
			Assert.True(!Has(n + "(Clone)") && Has(n + "Next(Clone)"));
		}
	}
}
