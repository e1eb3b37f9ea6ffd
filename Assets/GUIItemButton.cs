using UnityEngine;

/// <summary>
/// A button whose GUITexture shows the texture of its state. A state with no texture leaves the
/// GUITexture as it is.
/// </summary>
public class GUIItemButton : GUIItems {
	
	public Texture2D _texNormalState;
	public Texture2D _texHoverState;
	public Texture2D _texSelectedState;
	public Texture2D _texDisabledState;
	
	protected override void Update () {
		base.Update();
		
		Texture2D stateTexture;
		if(m_manager.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
			stateTexture = _texDisabledState;
		else if(m_isPressed)
			stateTexture = _texSelectedState;
		else if(guiTexture.HitTest(Input.mousePosition))
			stateTexture = _texHoverState;
		else
			stateTexture = _texNormalState;
		
		if(stateTexture != null)
			guiTexture.texture = stateTexture;
	}
}
