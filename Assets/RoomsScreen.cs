/*
 * Room selection screen. Buttons store the chosen room number (1 to 3) in Room_Selected, and
 * SetRoom restyles the room 1 and room 2 buttons to match. Start calls Init and then SetRoom, so
 * the saved choice shows when the screen opens.
 */
using UnityEngine;

public class RoomsScreen : GUIItemsManager {
	
	public GUIItemButton _room1_ButtonManager;
	public GUIItemButton _room2_ButtonManager;
	public GUIItemButton _room3_ButtonManager;
	
	public GUITexture _room1_guiTexture;
	public GUITexture _room2_guiTexture;
	public GUITexture _room3_guiTexture;
	
	public Texture2D _select_Image;
	public Texture2D _select_HoverImage;
	public Texture2D _alreadySelect_Image;
	public Texture2D _oneDollorImage_Unpress;
	public Texture2D _oneDollorImage_Press;
	public Texture2D _alphaImage;
	
	// Use this for initialization
	void Start () {
		Init();
		SetRoom();
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		//Check whether all the items are in settled state
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "Back")
			{
				_screenManager.LoadScreen("Supplies");
			}else if(item.name == "Enter_Room1"||item.name == "Theme_1"){
				PlayerPrefs.SetInt("Room_Selected",1);
				SetRoom();
			}else if(item.name == "Enter_Room2"||item.name == "Theme_2"){
				PlayerPrefs.SetInt("Room_Selected",2);
					SetRoom();
			}else if(item.name == "Enter_Room3"){
				// Only room 3 has no Theme alias.
				PlayerPrefs.SetInt("Room_Selected",3);
					SetRoom();
			}
		}
		
	}
	
	/// <summary>
	/// The selected room gets _alreadySelect_Image for every button state, and an unselected room
	/// gets _select_Image normally and _select_HoverImage for hover, selected and disabled. For
	/// room 3, both rooms 1 and 2 get the unselected look. The room 3 fields are not changed here.
	/// A value outside 1 to 3 changes nothing.
	/// </summary>
	void SetRoom(){
		if(PlayerPrefs.GetInt("Room_Selected")==1){
			_room1_guiTexture.texture = _alreadySelect_Image;
			_room1_ButtonManager._texNormalState = _alreadySelect_Image;
			_room1_ButtonManager._texHoverState = _alreadySelect_Image;
			_room1_ButtonManager._texSelectedState = _alreadySelect_Image;
			_room1_ButtonManager._texDisabledState = _alreadySelect_Image;
			
			_room2_guiTexture.texture = _select_Image;
			_room2_ButtonManager._texNormalState = _select_Image;
			_room2_ButtonManager._texHoverState = _select_HoverImage;
			_room2_ButtonManager._texSelectedState = _select_HoverImage;
			_room2_ButtonManager._texDisabledState = _select_HoverImage;
			
		}else if(PlayerPrefs.GetInt("Room_Selected")==2){
			_room2_guiTexture.texture = _alreadySelect_Image;
			_room2_ButtonManager._texNormalState = _alreadySelect_Image;
			_room2_ButtonManager._texHoverState = _alreadySelect_Image;
			_room2_ButtonManager._texSelectedState = _alreadySelect_Image;
			_room2_ButtonManager._texDisabledState = _alreadySelect_Image;
			
			_room1_guiTexture.texture = _select_Image;
			_room1_ButtonManager._texNormalState = _select_Image;
			_room1_ButtonManager._texHoverState = _select_HoverImage;
			_room1_ButtonManager._texSelectedState = _select_HoverImage;
			_room1_ButtonManager._texDisabledState = _select_HoverImage;
			
		}else if(PlayerPrefs.GetInt("Room_Selected")==3){
		
			_room1_guiTexture.texture = _select_Image;
			_room1_ButtonManager._texNormalState = _select_Image;
			_room1_ButtonManager._texHoverState = _select_HoverImage;
			_room1_ButtonManager._texSelectedState = _select_HoverImage;
			_room1_ButtonManager._texDisabledState = _select_HoverImage;
			
			_room2_guiTexture.texture = _select_Image;
			_room2_ButtonManager._texNormalState = _select_Image;
			_room2_ButtonManager._texHoverState = _select_HoverImage;
			_room2_ButtonManager._texSelectedState = _select_HoverImage;
			_room2_ButtonManager._texDisabledState = _select_HoverImage;
		}
	}
}
