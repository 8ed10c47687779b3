using UnityEngine;

/// <summary>
/// Sits on the player model, forwards enemy bullet hits to playerScript, and flashes the sprite red
/// for two seconds.
/// </summary>
public class playerCollisionScript : MonoBehaviour {

	private GameObject m_playerParent;
	private bool m_damaged;
	private float m_currentTime;
	private float m_damageIndicatorTimer;

	// Use this for initialization
	void Start () {

		m_damageIndicatorTimer = 2;
		m_currentTime = 0;
		m_damaged = false;

		// the player is the parent
		m_playerParent = GameObject.Find("player");

	}
	
	// Update is called once per frame
	void Update () {
	
		// if the model has been damaged play the anim
		if(m_damaged)
		{
			if (m_currentTime < m_damageIndicatorTimer)
			{
				// Each frame takes 0.1 from green and blue, so the sprite reaches full red within
				// about ten frames, well inside the two second timer.
				m_currentTime += 1 * Time.deltaTime;
				// tint towards red
				GetComponent<SpriteRenderer>().color = new Color(1, GetComponent<SpriteRenderer>().color.g - 0.1f, GetComponent<SpriteRenderer>().color.b - 0.1f, GetComponent<SpriteRenderer>().color.a);
			}
			else
			{
				m_damaged = false;
				m_currentTime = 0;
				GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
	}


	// when the player is hit
	void OnCollisionEnter2D(Collision2D col)
	{
		// null check
		if(col != null)
		{
			if(col.gameObject.tag == "enemyBullet")
			{
				m_playerParent.GetComponent<playerScript>().TakeDamage(col.gameObject.GetComponent<enemyBulletScript>().GetDamage());
				m_damaged = true;
				// The bullet is destroyed here, so each bullet deals damage only once.
				Destroy(col.gameObject);
			}
		}
	}


	//lazy workaround
	public float ChangeAlpha()
	{
		// playerScript calls this every dying frame; it fades the model by 0.05 a frame and
		// returns the new alpha so the caller knows when to destroy the model.
		GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().color.a - 0.05f);
		return GetComponent<SpriteRenderer>().color.a;
	}
}
