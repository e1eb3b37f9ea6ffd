using UnityEngine;

/// <summary>
/// An item (button) of a screen, shown by the GUITexture on its GameObject and known by its
/// GameObject's name. A press and release inside the texture reports it to the screen's manager.
/// </summary>
public class GUIItems : MonoBehaviour {
	
	protected GUIItemsManager m_manager;
	// True from a press inside the texture until the button is released.
	protected bool m_isPressed = false;
	
	public void SetManager (GUIItemsManager manager) {
		m_manager = manager;
	}
	
	protected virtual void Update () {
		if(Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition))
		{
			m_isPressed = true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			bool wasPressed = m_isPressed;
			m_isPressed = false;
			if(wasPressed && guiTexture.HitTest(Input.mousePosition))
			{
				OnClicked();
			}
		}
	}
	
	protected virtual void OnClicked () {
		m_manager.OnSelectedEvent(this);
	}
}
