// Stand-in for the native plugin: replaces the peer-to-peer plugin (GameCenter = mode 1, BlueTooth = mode 2) and plays the other device.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Connect makes a mode connected and Disconnect ends it. SendSeconds plays the peer's side of the
/// number exchange and leaves the outcome in the Player pref. A rematch request that is sent is
/// answered by the peer's own request.
/// </summary>
public static class Bonjour {
	
	private static HashSet<int> m_connectedModes = new HashSet<int>();
	private static HashSet<int> m_requestsReceived = new HashSet<int>();
	
	public static void Authenticate () {
		Debug.Log("Bonjour: Authenticate");
	}
	
	public static void Connect (float number, int mode) {
		Debug.Log("Bonjour: Connect " + number.ToString() + " mode " + mode.ToString());
		m_connectedModes.Add(mode);
	}
	
	public static bool Connected (int mode) {
		return m_connectedModes.Contains(mode);
	}
	
	public static void SendSeconds (float number, int mode) {
		// The peer draws its own number, drawing again on a tie. The higher number breaks.
		int peerNumber = UnityEngine.Random.Range(1, 1000);
		while(peerNumber == number)
			peerNumber = UnityEngine.Random.Range(1, 1000);
		PlayerPrefs.SetInt("Player", number > peerNumber ? 1 : 2);
		Debug.Log("Bonjour: SendSeconds " + number.ToString() + " against " + peerNumber.ToString() + " mode " + mode.ToString());
	}
	
	public static void Disconnect (int mode) {
		Debug.Log("Bonjour: Disconnect mode " + mode.ToString());
		m_connectedModes.Remove(mode);
		m_requestsReceived.Remove(mode);
	}
	
	public static void SendRematchRequest (int mode) {
		Debug.Log("Bonjour: SendRematchRequest mode " + mode.ToString());
		m_requestsReceived.Add(mode);
	}
	
	public static bool IsRequestReceived (int mode) {
		return m_requestsReceived.Contains(mode);
	}
	
	/// <summary>
	/// Forgets connections and requests, for a run that starts over.
	/// </summary>
	public static void Reset () {
		m_connectedModes.Clear();
		m_requestsReceived.Clear();
	}
}
