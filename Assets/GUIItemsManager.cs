using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every menu screen. Init finds the ScreenManager and the screen's items, then slides the
/// items into place. The slides run as coroutines, since most screens hide Update with their own.
/// </summary>
public class GUIItemsManager : MonoBehaviour {
	
	public eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;
	public ScreenManager _screenManager;
	
	private GUIItems[] m_items;
	private Vector3[] m_itemPositions;
	
	// Slide length in viewport units and its duration in seconds.
	private Vector3 m_entryOffset = new Vector3(0.1f, 0f, 0f);
	private Vector3 m_exitOffset = new Vector3(-0.1f, 0f, 0f);
	private float m_slideTime = 0.5f;
	
	public void Init () {
		_screenManager = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		
		// Parents come before their children, so placing items in this order keeps nested items
		// at their own positions.
		m_items = GetComponentsInChildren<GUIItems>(true);
		m_itemPositions = new Vector3[m_items.Length];
		for(int i = 0 ; i < m_items.Length ; i++)
		{
			m_items[i].SetManager(this);
			m_itemPositions[i] = m_items[i].transform.position;
		}
		
		meState = eGUI_ITEMS_MANAGER_STATE.Entering;
		StartCoroutine(EntryAnimation());
	}
	
	/// <summary>
	/// Starts the items' exit. meState becomes ExitComplete once they are out.
	/// </summary>
	public void StartExit () {
		meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
		StartCoroutine(ExitAnimation());
	}
	
	public virtual void OnSelectedEvent(GUIItems item)
	{
	}
	
	public virtual void OnEntryAnimationCompleted()
	{
	}
	
	IEnumerator EntryAnimation () {
		float elapsed = 0f;
		while(elapsed < m_slideTime)
		{
			PlaceItems(m_entryOffset * (1f - elapsed / m_slideTime));
			yield return null;
			// An exit that starts during the entry takes over the items.
			if(meState != eGUI_ITEMS_MANAGER_STATE.Entering)
				yield break;
			elapsed += Time.deltaTime;
		}
		PlaceItems(Vector3.zero);
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}
	
	IEnumerator ExitAnimation () {
		float elapsed = 0f;
		while(elapsed < m_slideTime)
		{
			PlaceItems(m_exitOffset * (elapsed / m_slideTime));
			yield return null;
			elapsed += Time.deltaTime;
		}
		PlaceItems(m_exitOffset);
		meState = eGUI_ITEMS_MANAGER_STATE.ExitComplete;
	}
	
	void PlaceItems (Vector3 offset) {
		for(int i = 0 ; i < m_items.Length ; i++)
			m_items[i].transform.position = m_itemPositions[i] + offset;
	}
}
