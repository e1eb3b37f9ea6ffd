using UnityEngine;

public class AchievmentMessages : MonoBehaviour {

	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	public string textToShow;
	public bool toRemove;
	
	public Texture bgImage;
	public Rect bgRect;
	public Rect bgDestRect;
	public Rect bgremoveRect;
	
	private int loadTime;
	public int removeTime;
	private int displayTime;
	
	public GUIStyle style,style2;
	
	private float width;
	private float height;
	
	public AchievmentMessages()
	{
		width = Screen.width;
		height = Screen.height;
	}
	// Use this for initialization
	void Start () {
	
		// Layout rects are authored on a 768x576 canvas; e.g. a 1536-wide screen gives a factor of
		// 2.
		width /= 768f;
		height /= 576f;
		// Font size scales with the width on a 480 base; e.g. 720 wide turns 20 into 30.
		style.fontSize = style.fontSize * Screen.width / 480;
	}
	
	void OnGUI()
	{
		// OnGUI runs for several events a frame; the banner moves and is drawn on the repaint
		// alone, so it slides at the same speed whatever the input.
		if(Event.current.type != EventType.Repaint)
			return;
		
		rect.x = Mathf.MoveTowards(rect.x, destRect.x, 300 * Time.deltaTime);
		rect.y = Mathf.MoveTowards(rect.y, destRect.y, 300 * Time.deltaTime);
		
		bgRect.x = Mathf.MoveTowards(bgRect.x, bgDestRect.x, 300 * Time.deltaTime);
		bgRect.y = Mathf.MoveTowards(bgRect.y, bgDestRect.y, 300 * Time.deltaTime);
		
		// The hold timer starts only once the banner has reached exactly destRect, which
		// MoveTowards always lands on.
		if(rect == destRect)
		{
			if(displayTime == 0)
				displayTime = (int) Time.time;
			
			// Time.time was truncated to int, so the two-second hold can run up to a second short.
			if((Time.time - displayTime >= 2))
			{
				if(loadTime == 0)
				{
					loadTime = (int) Time.time;
					// Sending the banner to removeRect makes the next frames slide it out.
					destRect = removeRect;
					bgDestRect = bgremoveRect;
				}
			}
		}
		// loadTime is 0 until the slide-out starts, and the destRect check stops removal before
		// then.
		if((Time.time - loadTime >= removeTime) && destRect == removeRect && bgDestRect == bgremoveRect)
		{
			Destroy(this.gameObject);
		}
		
		GUI.DrawTexture(BgRect(), bgImage);
		GUI.Label(RectToDraw(), textToShow, style);
		
	}
	
	public Rect RectToDraw()
	{
		return new Rect(rect.x * width, rect.y * height, rect.width * width, rect.height * height);
	}
	
	public Rect BgRect()
	{
		return new Rect(bgRect.x * width, bgRect.y * height, bgRect.width * width, bgRect.height * height);
	}
}
