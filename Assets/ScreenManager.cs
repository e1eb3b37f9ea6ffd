using UnityEngine;
using System.Collections;

/// <summary>
/// Swaps the menu screens. A screen is named by its prefab's name. The current screen's items leave,
/// the screen is destroyed and the new one is instantiated.
/// </summary>
public class ScreenManager : MonoBehaviour {
	
	public GameObject[] _screenPrefabs;
	
	private GameObject m_currentScreen;
	private GameObject m_nextScreenPrefab;
	private bool m_isChanging = false;
	
	public void LoadScreen (string screenName) {
		GameObject prefab = null;
		for(int i = 0 ; i < _screenPrefabs.Length ; i++)
		{
			if(_screenPrefabs[i].name == screenName)
			{
				prefab = _screenPrefabs[i];
				break;
			}
		}
		if(prefab == null)
		{
			Debug.Log("ScreenManager: no screen named " + screenName);
			return;
		}
		
		// A request that arrives while a change runs replaces the pending screen: the last one wins.
		m_nextScreenPrefab = prefab;
		if(!m_isChanging)
			StartCoroutine(ChangeScreen());
	}
	
	IEnumerator ChangeScreen () {
		m_isChanging = true;
		
		if(m_currentScreen != null)
		{
			GUIItemsManager manager = m_currentScreen.GetComponent<GUIItemsManager>();
			manager.StartExit();
			while(manager.meState != eGUI_ITEMS_MANAGER_STATE.ExitComplete)
				yield return null;
			Destroy(m_currentScreen);
		}
		
		GameObject prefab = m_nextScreenPrefab;
		m_nextScreenPrefab = null;
		m_currentScreen = (GameObject)Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
		
		m_isChanging = false;
	}
}
