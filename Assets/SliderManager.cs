/*
 * Drives a draggable slider built from GUITextures in viewport coordinates, and persists its value
 * under _key as a fraction from 0 to 1. Start seeds 0.78 on first run, guarded by Load_xTime, and
 * places the tab. Each frame, pressing over the background starts a drag, during which the tab
 * follows the mouse. Releasing the mouse stores the normalized tab position, and while no drag is
 * active the tab is re-placed from the stored value. SetWidth clamps the tab and stretches the
 * fill bar to match.
 */
using UnityEngine;

public class SliderManager : MonoBehaviour {
		
	public GUITexture _sliderBG;
	
	public GUITexture _sliderTab;
	
	public GUITexture _filledBar;
	
	public bool _enableFilling = false;
	
	/// <summary>
	/// Tab x limits in viewport units. They must differ, because the normalization divides by their
	/// difference.
	/// </summary>
	public float _tabMinimumPosition = 0;
	public float _tabMaximumPosition = 1;
	
	public float _minimumValue = 0;
	public float _maximumValue = 1;
	
	public string _key;
	
	
	#region Private
	
	private float m_width = 0;
	private Rect m_filledRect;

			
	#endregion
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Load_xTime") == 0)
		{
			// For Senstivity
			PlayerPrefs.SetFloat(_key, 0.78f);
			PlayerPrefs.SetInt("Load_xTime", 1 );
		}
		
		// Maps the stored fraction to a tab x. For example, with min 0.2, max 0.8 and value 0.78,
		// the tab goes to 0.2 + 0.78 * 0.6 = 0.668.
		SetWidth(this._tabMinimumPosition + PlayerPrefs.GetFloat(_key) * (this._tabMaximumPosition - this._tabMinimumPosition));
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position = this._sliderTab.transform.position;
		
		position.x = Mathf.Clamp(position.x, this._tabMinimumPosition, this._tabMaximumPosition);
		
		if (!this._enableFilling && Input.GetMouseButtonDown(0) && this._sliderBG.HitTest(Input.mousePosition))
		{
			_enableFilling = true;
		}
		
		// This fires on any mouse release, dragged or not. The raw x is written first and then
		// replaced by the normalized value from StoreSenstivity, so the second write is the one
		// that persists.
		if (Input.GetMouseButtonUp(0))
		{
			_enableFilling = false;
			PlayerPrefs.SetFloat(_key, this._sliderTab.transform.position.x);
			
			StoreSenstivity(_tabMinimumPosition, _tabMaximumPosition, 0, 1, this._sliderTab.transform.position.x);
		}
		
		if (this._enableFilling)
		{
			// Converts the mouse pixel x to a viewport fraction. SetWidth then clamps it into the
			// tab range.
			SetWidth(Input.mousePosition.x / Screen.width);
		}
		else
		{
			// When not dragging, the tab is re-placed from the stored value every frame, so it
			// always matches the preference.
			this._sliderTab.transform.position = new Vector3(this._tabMinimumPosition + PlayerPrefs.GetFloat(_key) * (this._tabMaximumPosition - this._tabMinimumPosition), this._sliderTab.transform.position.y, this._sliderTab.transform.position.z);
		}
	}
	
	/// <summary>
	/// Places the tab at _tabXpos, clamps it to [_tabMinimumPosition, _tabMaximumPosition], and
	/// sets the fill width in pixels. For example, a tab at 0.5 with min 0.2 on a 1000-pixel-wide
	/// screen gives a 300-pixel fill.
	/// </summary>
	private void SetWidth(float _tabXpos)
	{
		this._sliderTab.transform.position = new Vector3(_tabXpos, this._sliderTab.transform.position.y, this._sliderTab.transform.position.z);
		
		
		if (this._sliderTab.transform.position.x < this._tabMinimumPosition)
		{
			this._sliderTab.transform.position = new Vector3(this._tabMinimumPosition, this._sliderTab.transform.position.y, this._sliderTab.transform.position.z);
		}

		if (this._sliderTab.transform.position.x > this._tabMaximumPosition)
		{
			this._sliderTab.transform.position = new Vector3(this._tabMaximumPosition, this._sliderTab.transform.position.y, this._sliderTab.transform.position.z);
		}
		
		/// This sets filling of the bar
		this.m_width = (this._sliderTab.transform.position.x - this._tabMinimumPosition) * Screen.width;
		this.m_filledRect = this._filledBar.pixelInset;
		this._filledBar.pixelInset = new Rect(this.m_filledRect.x, this.m_filledRect.y, this.m_width, this.m_filledRect.height);
	}
	
	private void SetSenstivity(float x1, float x2, float y1, float y2, float _currentX)
	{
		float Slope = (y2 - y1) / (x2 - x1);
		
		float Xdifference = (_currentX - x1);
		
		float AnswerPosition = (Slope * Xdifference) + y1;
		
		SetWidth(AnswerPosition * Screen.width);
	}
	
	/// <summary>
	/// Maps _currentX linearly from the range [x1, x2] to [y1, y2]. With x1 0.2, x2 0.8, y1 0 and
	/// y2 1, an x of 0.5 gives (0.5 - 0.2) / 0.6 = 0.5, which is stored under _key.
	/// </summary>
	private void StoreSenstivity(float x1, float x2, float y1, float y2, float _currentX)
	{
		float Slope = (y2 - y1) / (x2 - x1);
		
		float Xdifference = (_currentX - x1);
		
		float AnswerPosition = (Slope * Xdifference) + y1;
		
		PlayerPrefs.SetFloat(_key, AnswerPosition);
	}
}
