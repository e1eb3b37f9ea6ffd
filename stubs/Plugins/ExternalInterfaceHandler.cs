// Stand-in for the native plugin: replaces the phone's bridge to ads, analytics, store, rating, achievements and Facebook.
using System.Collections.Generic;
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE {
	Send_Flurry,
	Hide_Banner_Ads,
	Show_Banner_Top_Ads,
	Show_FullScreen_Ads,
	ApplicationQuit,
	Show_Achievement,
	Facebook,
	InAppConsumable,
	InAppNonConsumable,
	RateApplication
}

/// <summary>
/// Answer to a request: its type, the data it was sent with and the status ("true" or "false").
/// </summary>
public delegate void ExternalRequestCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

/// <summary>
/// Records every request in Requests and logs it. Store and rating requests are answered at once
/// with "false" (unpaid, not rated); only a test's own call on a recorded callback can answer "true".
/// </summary>
public class ExternalInterfaceHandler {
	
	public class Request {
		public eEXTERNAL_REQ_TYPE type;
		public string data;
		public ExternalRequestCallback callback;
	}
	
	private static ExternalInterfaceHandler m_instance;
	
	public static ExternalInterfaceHandler Instance {
		get {
			if(m_instance == null)
				m_instance = new ExternalInterfaceHandler();
			return m_instance;
		}
	}
	
	// Every request in the order sent. A run may read and clear it.
	public List<Request> Requests = new List<Request>();
	
	public void SendRequest (eEXTERNAL_REQ_TYPE type) {
		SendRequest(type, string.Empty, null);
	}
	
	public void SendRequest (eEXTERNAL_REQ_TYPE type, string data) {
		SendRequest(type, data, null);
	}
	
	public void SendRequest (eEXTERNAL_REQ_TYPE type, string data, ExternalRequestCallback callback) {
		Request request = new Request();
		request.type = type;
		request.data = data;
		request.callback = callback;
		Requests.Add(request);
		Debug.Log("ExternalInterfaceHandler: " + type.ToString() + " \"" + data + "\"");
		
		switch(type)
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
			case eEXTERNAL_REQ_TYPE.RateApplication:
				if(callback != null)
					callback(type, data, "false");
				break;
			case eEXTERNAL_REQ_TYPE.ApplicationQuit:
				Application.Quit();
				break;
		}
	}
}
