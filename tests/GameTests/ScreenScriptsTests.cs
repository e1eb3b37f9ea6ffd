/*
 * Runs the screen-related game scripts under a simulated host. Each test builds objects with Make,
 * sets the screen size or pointer on Host, advances with Host.Frame and checks the results. Before
 * any SetResolution the screen reports 1024 by 768.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts that need nothing beyond the engine.
public class ScreenScriptsTests : PlayTest
{
	[Fact]
	public void ViewportLetterboxesTheLayoutAndScalesTextOffsets()
	{
		// Both sizes letterbox to the same shape, 1470 by 1100 here and 735 by 550 below. Offsets
		// double at 1470 wide and stay as set at 735.
		Screen.SetResolution(2940, 1100, true);
		Camera camera = Make("userCamera", null, typeof(Camera), typeof(ResizingViewport)).camera;
		GUIText text = Make("Score", null, typeof(GUIText)).guiText;
		text.pixelOffset = new Vector2(10, 20);
		text.gameObject.AddComponent<ResizingGUIText>();
		Host.Frame();
		Assert.Equal(new Rect(0.25f, 0, 0.5f, 1), camera.rect);
		Assert.Equal(new Vector2(20, 40), text.pixelOffset);

		Screen.SetResolution(735, 1100, true);
		Host.Frame();
		Assert.Equal(new Rect(0, 0.25f, 1, 0.5f), camera.rect);
		Assert.Equal(new Vector2(10, 20), text.pixelOffset);
	}

	[Fact]
	public void TextScalesWithTheScreenWidth()
	{
		// At 720 pixels wide the font grows by half, from 20 to 30.
		Screen.SetResolution(720, 480, true);
		GUIText text = Make("Title", null, typeof(GUIText)).guiText;
		text.fontSize = 20;
		text.gameObject.AddComponent<ResizeText>();
		Host.Frame();
		Assert.Equal(30, text.fontSize);
	}

	[Fact]
	public void SliderTabFollowsADragWithinItsLimitsAndTheReleaseStoresTheValue()
	{
		GameObject go = new GameObject("Slider");
		// Kept inactive while fields and prefs are set, so the slider's start-up code runs at
		// SetActive and sees them.
		go.SetActive(false);
		SliderManager slider = go.AddComponent<SliderManager>();
		slider._sliderBG = Make("Bar", null, typeof(GUITexture)).guiTexture;
		slider._sliderBG.transform.position = new Vector3(0.5f, 0.5f, 0);
		slider._sliderBG.pixelInset = new Rect(-200, -10, 400, 20);
		slider._sliderTab = Make("Tab", null, typeof(GUITexture)).guiTexture;
		slider._filledBar = Make("Fill", null, typeof(GUITexture)).guiTexture;
		slider._tabMinimumPosition = 0.3f;
		slider._tabMaximumPosition = 0.7f;
		slider._key = "Senstivity";
		// A sensitivity saved before (0.25 of the way from the tab's minimum to its maximum) is kept and shown.
		PlayerPrefs.SetInt("Load_xTime", 1);
		PlayerPrefs.SetFloat("Senstivity", 0.25f);
		go.SetActive(true);

		// The bar spans 312 to 712 pixels, so a press at 900 starts no drag. The tab stays at 0.3
		// + 0.25 × 0.4 = 0.4, which fills (0.4 − 0.3) × 1024 pixels.
		Host.MousePosition = new Vector3(900, 384, 0);
		Host.MouseButton = true;
		Host.Frame();
		Assert.False(slider._enableFilling);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Senstivity"));
		Assert.Equal(0.4f, slider._sliderTab.transform.position.x, 4);
		Assert.Equal(0.1f * 1024, slider._filledBar.pixelInset.width, 2);

		Host.MouseButton = false;
		Host.Frame();
		// A press at 400 is on the bar, so the tab jumps to 400/1024.
		Host.MousePosition = new Vector3(400, 384, 0);
		Host.MouseButton = true;
		Host.Frame();
		Assert.Equal(400f / 1024, slider._sliderTab.transform.position.x, 4);
		Assert.Equal(400 - 0.3f * 1024, slider._filledBar.pixelInset.width, 2);

		// While the button is held, positions past the limits are clamped.
		Host.MousePosition = new Vector3(900, 384, 0);
		Host.Frame();
		Assert.Equal(0.7f, slider._sliderTab.transform.position.x);

		Host.MousePosition = new Vector3(10, 384, 0);
		Host.Frame();
		Assert.Equal(0.3f, slider._sliderTab.transform.position.x);
		Host.MouseButton = false;
		// Releasing at the minimum stores 0.
		Host.Frame();
		Assert.Equal(0f, PlayerPrefs.GetFloat("Senstivity"));
		Assert.Equal(0.3f, slider._sliderTab.transform.position.x);
	}

	[Fact]
	public void GuiSliderFollowsTheHeldPointer()
	{
		SliderTest slider = Make("SliderTest", null, typeof(SliderTest)).GetComponent<SliderTest>();
		// GUI coordinates count from the top, so this is 40 pixels down.
		Host.MousePosition = new Vector3(75, 768 - 40, 0);
		Host.MouseButton = true;
		Host.Frame();
		Assert.Equal(5f, slider.hSliderValue, 3);
	}

	[Fact]
	public void CameraMovePrintsTheScreenSizeEachFrame()
	{
		Make("Main Camera", null, typeof(CameraMove));
		Host.Frames(2);
		Screen.SetResolution(800, 600, true);
		Host.Frame();
		// Two lines at the starting size, then the new one.
		Assert.Equal(new[] { "1024,768", "1024,768", "800,600" }, Host.Log.ToArray());
	}
}
