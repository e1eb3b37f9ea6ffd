using UnityEngine;

public class ArcadeGameHandler : MonoBehaviour {
	
	public static ArcadeGameHandler instance;
	
	// Every level's shot counts; the one matching the Selected_Stage_Level pref is played.
	public StarsAndShotsInfo[] _stage_levels;
	
	private ScreenManager m_screenManager;
	private LevelManager m_levelManager;
	private UserControl2 m_userControl;
	private GamePlayArcade m_gamePlay;
	private StarsAndShotsInfo m_levelInfo;
	private int m_targetBalls;
	private int m_shots;
	private bool m_isShotOn;
	private bool m_userControlOn;
	private bool m_gamePlayOn;
	private Vector3[] m_ballVelocities;
	private Vector3[] m_ballSpins;
	
	void Awake () 
	{
		instance = this;
	}
	
	void Start () 
	{
		m_screenManager = GameObject.Find("ScreenManager").GetComponent<ScreenManager>();
		m_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		m_userControl = GameObject.Find("/Stick_pivotcenter/User_stick").GetComponent<UserControl2>();
		m_gamePlay = m_userControl.control;
		
		for(int i = 0 ; i < _stage_levels.Length ; i++)
		{
			if(PlayerPrefs.GetString("Selected_Stage_Level") == _stage_levels[i].stage_level)
				m_levelInfo = _stage_levels[i];
		}
		// The level is cleared once the cue ball has met as many target balls as the table holds.
		foreach(GameObject g in m_gamePlay.allballs)
		{
			if(g.tag == "ball")
				m_targetBalls++;
		}
	}
	
	void Update () 
	{
		if(!m_isShotOn)
			return;
		// UserControl2 switches GamePlayArcade off at the stroke. It is switched on again once the
		// cue ball rolls, so that its rest check does not end the shot before the stroke has acted.
		if(!m_gamePlay.enabled)
		{
			if(m_gamePlay.whiteball.rigidbody.velocity.magnitude > 0.1f)
				m_gamePlay.enabled = true;
		}
		// GamePlayArcade clears ballhitflag when the balls rest and it hands control back.
		else if(!m_gamePlay.ballhitflag)
		{
			m_isShotOn = false;
			CheckLevel();
		}
	}
	
	void CheckLevel () 
	{
		if(m_userControl._cueBallManager.m_collsionCount >= m_targetBalls)
		{
			int stars = 1;
			if(m_shots <= m_levelInfo._shotsFor3Star)
				stars = 3;
			else if(m_shots <= m_levelInfo._shotsFor2Star)
				stars = 2;
			m_levelManager._getStars = stars;
			
			// Keys as SetStars and LevelSelectionScreen read them, e.g. "Stage_1Level_2_stars"
			// and "1_Level_3_Lock"; the best stars are kept.
			string stage = PlayerPrefs.GetString("Selected_Stage_Level").Split('_')[0];
			int level = m_levelManager.GetLevel() + 1;
			string starsKey = "Stage_" + stage + "Level_" + level.ToString() + "_stars";
			if(stars > PlayerPrefs.GetInt(starsKey))
				PlayerPrefs.SetInt(starsKey, stars);
			PlayerPrefs.SetInt(stage + "_Level_" + (level + 1).ToString() + "_Lock", 1);
			EndLevel("LevelFinishScreen");
		}
		else if(m_shots >= m_levelInfo._shotsFor1Star)
		{
			EndLevel("LevelFailedScreen");
		}
	}
	
	// No more shots once the level is over; the screen takes over.
	void EndLevel (string screen) 
	{
		m_isShotOn = false;
		m_userControl.enabled = false;
		m_screenManager.LoadScreen(screen);
	}
	
	public void OnBallHit () 
	{
		m_shots++;
		m_isShotOn = true;
	}
	
	// The cue ball met the forbidden ball: the foul screen, then ArcadeFoulScreen loads LevelFailedScreen.
	public void OnGameOver () 
	{
		EndLevel("FoulScreen");
	}
	
	// No aim or shot while paused, and the balls stand still: a ball left spinning would roll on. Time.timeScale
	// is left alone so the pause screens still animate; this handler's own Update stops too, and the components
	// and balls get back the state, velocity and spin they had.
	public void OnGamePause () 
	{
		m_userControlOn = m_userControl.enabled;
		m_gamePlayOn = m_gamePlay.enabled;
		m_userControl.enabled = false;
		m_gamePlay.enabled = false;
		enabled = false;
		m_ballVelocities = new Vector3[m_gamePlay.allballs.Length];
		m_ballSpins = new Vector3[m_gamePlay.allballs.Length];
		for(int i = 0 ; i < m_gamePlay.allballs.Length ; i++)
		{
			m_ballVelocities[i] = m_gamePlay.allballs[i].rigidbody.velocity;
			m_ballSpins[i] = m_gamePlay.allballs[i].rigidbody.angularVelocity;
			m_gamePlay.allballs[i].rigidbody.velocity = Vector3.zero;
			m_gamePlay.allballs[i].rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
	public void OnGameResume () 
	{
		m_userControl.enabled = m_userControlOn;
		m_gamePlay.enabled = m_gamePlayOn;
		enabled = true;
		for(int i = 0 ; i < m_gamePlay.allballs.Length ; i++)
		{
			m_gamePlay.allballs[i].rigidbody.velocity = m_ballVelocities[i];
			m_gamePlay.allballs[i].rigidbody.angularVelocity = m_ballSpins[i];
		}
	}
	
	// UserControl2 switches the cameras itself; nothing else here follows the view.
	public void SetTopCamera () 
	{
	}
	
	public void SetUserCamera () 
	{
	}
}
