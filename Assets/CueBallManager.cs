using UnityEngine;

public class CueBallManager : MonoBehaviour {
	
	// Target balls (tag "ball") the cue ball has met; UserControl2 counts them.
	public int m_collsionCount;
}
