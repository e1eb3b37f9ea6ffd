/*
 * Counts finished games. Rating rises on every Start, and when it reaches 4 while RatingNotCom is
 * 0, a rating request is sent and the count restarts at 0. Once Receiver sets RatingNotCom to 1,
 * the prompt is never sent again.
 */
using UnityEngine;

public class RateGame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt("Pool3D_GameFinishTime",PlayerPrefs.GetInt("Pool3D_GameFinishTime")+1);
		PlayerPrefs.SetInt("Rating",PlayerPrefs.GetInt("Rating")+1);
		if(PlayerPrefs.GetInt("RatingNotCom")==0&&PlayerPrefs.GetInt("Rating")==4)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, Receiver);
			PlayerPrefs.SetInt("Rating",0);
		}
	}
	private void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    	{
    		Debug.Log("Data Received");
    		
    		if (receivedStatus != "true")
    			return;
    
    		switch (reqType)
		{
		    case eEXTERNAL_REQ_TYPE.RateApplication:
				{
				PlayerPrefs.SetInt("RatingNotCom",1);
				break;
				}
	    
		}
	
	}
}
