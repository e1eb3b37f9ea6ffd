/*
 * Draws a hand texture that slides toward destRect, then on toward removeRect, and removes itself
 * once removeTime seconds have passed. The instance named RightToLeftHand(Clone) moves along x and
 * spawns loadAnother when it leaves. Every other instance moves along y and spawns loadAnother in
 * Start.
 */
using UnityEngine;

// Script to make the tutorials
public class TuTorial : MonoBehaviour {
	
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	
	public Texture hand;
	
	public float removeTime;
	private int loadTime;
	
	private float width;
	private float height;
	
	public GameObject loadAnother;
	
	public TuTorial()
	{
		width = Screen.width;
		height = Screen.height;
	}
	// Use this for initialization
	void Start () {
	
		width /= 768f;
		height /= 576f;
		
		// The load time is stored in whole seconds, so removeTime counts from the truncated start.
		loadTime = (int) Time.time;
		
		// If this tutorial should call another tutorial
		if(loadAnother && this.gameObject.name != "RightToLeftHand(Clone)")
			Instantiate(loadAnother, Vector3.zero, Quaternion.identity);
	}
	
	void Update()
	{
		if(this.gameObject.name == "RightToLeftHand(Clone)")
		{
			rect.x = Mathf.MoveTowards(rect.x, destRect.x, 200 * Time.deltaTime);
			
			// On reaching destRect.x the target becomes removeRect.x; the hand is destroyed only
			// after removeTime has passed and it sits on its current target.
			if(rect.x == destRect.x)
				destRect.x = removeRect.x;
			
			if(Time.time - loadTime >= removeTime
				&& rect.x == destRect.x)
			{
				if(this.gameObject.name == "RightToLeftHand(Clone)")
				if(loadAnother)
					Instantiate(loadAnother, Vector3.zero, Quaternion.identity);
				
				Destroy(this.gameObject);
			}
		}
		
		else
		{
			rect.y = Mathf.MoveTowards(rect.y, destRect.y, 200 * Time.deltaTime);
			
			if(rect.y == destRect.y)
				destRect.y = removeRect.y;
			
			if(Time.time - loadTime >= removeTime
				&& rect.y == destRect.y)
			{
				Destroy(this.gameObject);
			}
		}
		
		
		
	}
	
	void OnGUI()
	{
		
		GUI.DrawTexture(RectToDraw(), hand);
	}
	
	public Rect RectToDraw()
	{
		return new Rect(rect.x * width, rect.y * height, rect.width * width, rect.height * height);
	}
}
