using UnityEngine;

/// <summary>
/// Draws the health bar and score box on screen and holds the score text until playerScript pushes
/// a new value.
/// </summary>
public class UIScript : MonoBehaviour {

	private GameObject m_player;
	private int m_healthVal;
	private Texture2D m_healthTexture;
	private Texture2D m_backgroundTexture;
	private GUIStyle m_style1;
	private string m_scoreStr;

	// Use this for initialization
	void Start () {
			
		m_player = GameObject.Find("player");
		m_style1 = new GUIStyle();

		m_healthTexture = Resources.Load("healthTexture") as Texture2D;
		m_backgroundTexture = Resources.Load("healthBackground") as Texture2D;

		m_scoreStr = "Score: 0";

	}
	
	// Update is called once per frame
	void Update () {
	

		// The player object stays after its death animation; this check keeps the last health
		// value should it ever be missing.
		if(m_player)
			m_healthVal = m_player.GetComponent<playerScript>().GetHealth();
	}


	// display the GUI
	// GUI is display along the top
	void OnGUI()
	{
		// begin a group containing the background and health bars
		GUI.BeginGroup(new Rect(Screen.width*0.05f, Screen.height*0.05f, 200, 32));
			// draw background
			GUI.Box(new Rect(0,0, 200, 32), m_backgroundTexture, m_style1);

			// begin a new group, containing the health
			GUI.BeginGroup(new Rect(0, 0, m_healthVal*2, 32));
				// draw the health
				GUI.Box(new Rect(0, 0, 200, 32), m_healthTexture, m_style1);
			// end the health group
			GUI.EndGroup();

		// end the encompassing group
		GUI.EndGroup();


		// The score box sits at 85% of the screen width and is only 64 pixels wide, so a long
		// score string can be clipped.
		GUI.Box(new Rect(Screen.width*0.85f, Screen.height*0.05f, 64, 32), m_scoreStr);

	}

	// called when the score updates
	public void UpdateString(int score)
	{
		m_scoreStr = "Score: " + score.ToString();
	}
}
