/*
 * Shows one level button's star count and lock state from PlayerPrefs, with keys built from the
 * stage index plus one and this GameObject's name.
 */
using UnityEngine;

public class SetStars : MonoBehaviour {
	
	public Texture _enableStar;
	public Texture _disableStar;
	
	public Texture2D _hoverOnLockImage;
	public Texture2D _hoverUnlockImage;
	public Texture2D _lockImage;
	public Texture2D _alphaImage;
	
	public GUITexture[] _stars;
	public GUITexture _lockGUITexture;
	public GUIItemButton _myLevelButton;
	
	// Use this for initialization
	void Start () {
		Debug.Log(PlayerPrefs.GetInt("2_Level_1_Lock"));
	}
	
	public void SetStarsOnLevel(int stage){
		// For example, stage 0 on an object named "Level_1" reads "Stage_1Level_1_stars"; a
		// missing key gives 0 stars.
		int _getstarValue = PlayerPrefs.GetInt("Stage_"+((stage+1).ToString())+(this.gameObject.name)+"_stars");
		// Stars below the saved count are enabled here, and the branches below disable the rest.
		// This assumes _stars holds at least three entries.
		for(int i=0;i<_getstarValue;i++){
			_stars[i].texture =  _enableStar;
		}
		if(_getstarValue==0)
		{
			_stars[0].texture =  _disableStar;
			_stars[1].texture =  _disableStar;
			_stars[2].texture =  _disableStar;
		}
		else if(_getstarValue==1)
		{
			_stars[1].texture =  _disableStar;
			_stars[2].texture =  _disableStar;
		}
		else if(_getstarValue==2)
		{
			_stars[2].texture =  _disableStar;
		}
		SetLock(stage);
	}
	
	public  void SetLock(int stage){
		// For stage 0 on "Level_1" the key is "1_Level_1_Lock". A value of 0, including a missing
		// key, shows the lock image and locked hover states; any other value shows the transparent
		// image and unlocked hover states.
		if(PlayerPrefs.GetInt((stage+1).ToString()+"_"+(this.gameObject.name)+"_Lock")==0){
			_lockGUITexture.texture = _lockImage;
			_myLevelButton._texHoverState = _hoverOnLockImage;
			_myLevelButton._texSelectedState = _hoverOnLockImage;
			_myLevelButton._texDisabledState = _hoverOnLockImage;
		}else{
			_lockGUITexture.texture = _alphaImage;
			_myLevelButton._texHoverState = _hoverUnlockImage;
			_myLevelButton._texSelectedState = _hoverUnlockImage;
			_myLevelButton._texDisabledState = _hoverUnlockImage;
		}
	}
}
