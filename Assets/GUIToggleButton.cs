using UnityEngine;

/// <summary>
/// An on/off item named "X_On" or "X_Off". A click flips the name and the texture, then reports the
/// new name to the manager, so "Music_Off" arrives when music is switched off.
/// </summary>
public class GUIToggleButton : GUIItems {
	
	public Texture2D _texOnState;
	public Texture2D _texOffState;
	
	protected override void OnClicked () {
		string itemName = gameObject.name;
		Texture2D stateTexture = null;
		if(itemName.EndsWith("_On"))
		{
			gameObject.name = itemName.Substring(0, itemName.Length - 3) + "_Off";
			stateTexture = _texOffState;
		}
		else if(itemName.EndsWith("_Off"))
		{
			gameObject.name = itemName.Substring(0, itemName.Length - 4) + "_On";
			stateTexture = _texOnState;
		}
		
		if(stateTexture != null)
			guiTexture.texture = stateTexture;
		
		base.OnClicked();
	}
}
