/*
 * Paged level picker: _currentStage is the zero-based page, each SetStars entry redraws one level
 * slot for that stage, and Next/Prvs move between pages while updating the page label, background
 * and arrow images. Picking a level checks its PlayerPrefs lock flag and, if unlocked, stores the
 * one-based "stage_level" key that InitialScreen reads before loading that screen. Home returns to
 * the main menu or to Supplies depending on _isFormSupply.
 */
using UnityEngine;

public class LevelSelectionScreen : GUIItemsManager
{
	/// <summary>
	/// One entry per level slot on a page; slot i answers to the button named "Level_" followed by
	/// i+1.
	/// </summary>
	public SetStars[] _setStars;
	public int _currentStage;
	public int _totalStages;
	public bool _isFormSupply;
	public GUIText _levelPageText;
	public GUIText _samleChampionText;

	public Texture2D _alphaImage;
	public Texture2D _nextImage;
	public Texture2D _previousImage;
	
	public Texture2D[] _levelBGImages;
	public GUITexture _nextButtonImage;
	public GUITexture _previousButtonImage;
	public GUITexture _levelsBG;
	
	public GUIItemButton _nextButton;
	public GUIItemButton _previousButton;
	
	void Start () 
	{
		Init();
		_currentStage = PlayerPrefs.GetInt("Stage_Index");
		// Level 1 of stage 1 is unlocked on every visit, so at least one level is always playable;
		// lock keys read "{stage}_Level_{n}_Lock" with 1 meaning unlocked.
		PlayerPrefs.SetInt("1_Level_1_Lock",1);
			SetNextStage(_currentStage);
		
		_levelPageText.text = (_currentStage + 1).ToString() + "/" + _totalStages.ToString();
		SetLeftRightButtons();
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		if(meState==eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			
			
			Debug.Log("<----" + item.name + "----->");
			if(item.name=="Next")
			{
				// The index is clamped, so Next on the last stage leaves it unchanged but still
				// redraws the page.
				if(_currentStage < _totalStages - 1){
					_currentStage++;
				}
				SetNextStage(_currentStage);
				Debug.Log(_currentStage);
				_levelPageText.text = (_currentStage + 1).ToString() + "/" + _totalStages.ToString();
				SetLeftRightButtons();
				// _levelBGImages needs an entry for every stage index up to _totalStages - 1.
				_levelsBG.texture	= _levelBGImages[_currentStage];
			}
			else if(item.name=="Prvs")
			{
				if(_currentStage > 0){
					_currentStage--;
				}
				SetPreviousStage(_currentStage);
				_levelPageText.text = (_currentStage + 1).ToString() + "/" + _totalStages.ToString();
				SetLeftRightButtons();
				_levelsBG.texture	= _levelBGImages[_currentStage];
			}
			else if(item.name=="Home"){
				if(!_isFormSupply)
					_screenManager.LoadScreen("MainScreen");
				else
					_screenManager.LoadScreen("Supplies");
			}
			else if(item.name=="GoToSupplies"){
				_screenManager.LoadScreen("Supplies");
			}
			else
			{
				// Example: on stage index 1, the button "Level_3" checks "2_Level_3_Lock" and, if
				// it is 1, stores "2_3"; a locked level does nothing.
				for(int i = 0 ; i < _setStars.Length ; i++)
				{
					if(item.name == "Level_" + (i + 1).ToString())
					{
						int _stegeLook = (_currentStage + 1);
						if(PlayerPrefs.GetInt(_stegeLook.ToString() +  "_Level_" + (i + 1).ToString() + "_Lock") == 1){
							PlayerPrefs.SetString("Selected_Stage_Level", (_currentStage + 1).ToString() + "_" + (i + 1).ToString());
							_screenManager.LoadScreen("InitialScreen");
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
							// Stops scanning once the matching unlocked slot has been handled.
							break;
						}
					}
					Debug.Log("Outside Loop");
				}
			}
		}
	}
	
	/// <summary>
	/// Both page methods do the same thing: every slot redraws its stars for the given zero-based
	/// stage.
	/// </summary>
	private void SetNextStage(int m_stage)
	{
		for(int i = 0 ; i < _setStars.Length ; i++)
			_setStars[i].SetStarsOnLevel(m_stage); 
	}
	
	private void SetPreviousStage(int m_stage)
	{
		for(int i = 0 ; i < _setStars.Length ; i++)
			_setStars[i].SetStarsOnLevel(m_stage); 
	}
	
	private void SetLeftRightButtons()
	{
		// On the last stage every state of the Next button shows _alphaImage, so the arrow is
		// hidden while its clicks are absorbed by the clamp above.
		if(_currentStage == _totalStages - 1)
		{
			_nextButton._texNormalState		= _alphaImage;
			_nextButton._texDisabledState	= _alphaImage;
			_nextButton._texSelectedState	= _alphaImage;
			_nextButton._texHoverState		= _alphaImage;
			_nextButtonImage.texture	= _alphaImage;
		}
		else
		{
			_nextButton._texNormalState		= _nextImage;
			_nextButton._texDisabledState	= _nextImage;
			_nextButton._texSelectedState	= _nextImage;
			_nextButton._texHoverState		= _nextImage;
			_nextButtonImage.texture	= _nextImage;
		}
		
		// Likewise the Previous arrow is hidden on stage 0.
		if(_currentStage == 0)
		{
			_previousButton._texNormalState		= _alphaImage;
			_previousButton._texDisabledState	= _alphaImage;
			_previousButton._texSelectedState	= _alphaImage;
			_previousButton._texHoverState		= _alphaImage;
			_previousButtonImage.texture	= _alphaImage;
		}
		else
		{
			_previousButton._texNormalState		= _previousImage;
			_previousButton._texDisabledState	= _previousImage;
			_previousButton._texSelectedState	= _previousImage;
			_previousButton._texHoverState		= _previousImage;
			_previousButtonImage.texture	= _previousImage;
		}
		_samleChampionText.text = "Sample Champion Set " + (_currentStage + 1).ToString();
		
	}

}
