using UnityEngine;
using System.Collections;

// This script contains the animation of the various messages.

public class AnimatedMessage : MonoBehaviour {
	public Texture messageImage;
	
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	
	float width;
	float height;
	
	public GameObject onRemoveLoad;
	bool waiting;
	// Use this for initialization
	
	[ExecuteInEditMode]
	void Start ()
	{
		// Messages are authored on a 1024x768 canvas, unlike the other panels, which use 768x576.
		width = Screen.width/1024f;
		height = Screen.height/ 768f;
	}
	
	void OnGUI()
	{
		// OnGUI runs for several events a frame; the message moves, is drawn and is removed on the
		// repaint alone, so it moves and loads onRemoveLoad once a frame.
		if(Event.current.type != EventType.Repaint)
			return;
		
		StartCoroutine(MoveMaessage());
		
		Rect rect = GetRect();
		
		GUI.DrawTexture(rect, messageImage);
		
		// Compares against the unscaled rect, so removal happens once the message has fully slid
		// into removeRect.
		if(this.rect == removeRect)
		{
			if(onRemoveLoad != null)
				Instantiate(onRemoveLoad, Vector3.zero, Quaternion.identity);
			
			Destroy(this.gameObject);
		}
	}
	
	// To move the message towards its destination, then send it to its remove position
	public IEnumerator MoveMaessage()
	{
		if(rect != destRect)
		{
			rect.x = Mathf.MoveTowards(rect.x, destRect.x, 600 * Time.deltaTime);
			rect.y = Mathf.MoveTowards(rect.y, destRect.y, 600 * Time.deltaTime);
			
			yield return new WaitForEndOfFrame();
		}
		
		else if(rect == destRect && !waiting)
		{
			// Only the first call at the destination waits; two seconds later it sends the
			// message to removeRect.
			waiting = true;
			yield return new WaitForSeconds(2);
			destRect = removeRect;
		}
	}
	
	public Rect GetRect()
	{
		return new Rect(rect.x * width, rect.y * height, rect.width * width, rect.height * height);
	}
}
