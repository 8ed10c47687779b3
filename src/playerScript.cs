using UnityEngine;

/// <summary>
/// Drives the player ship: an invisible controller follows the input and the visible model lerps
/// after it, and this script also handles weapons, score and death.
/// </summary>
public class playerScript : MonoBehaviour {

	// variable declarations
	private GameObject m_playerController, m_playerModel;
	private GameObject m_bullet;
	private GameObject m_HUD;
	[SerializeField] private int m_damage;
	[SerializeField] private int m_health;
	[SerializeField] private int m_score;
	[SerializeField] private float m_acceleration;
	[SerializeField] private float m_maxSpeed;
	[SerializeField] private float m_speed, m_modelSpeed;
	[SerializeField] private float m_rotation;
	[SerializeField] private float m_nextFire, m_fireDelay;
	private Material m_spriteWithLight;
	private bool m_grow;

	// Use this for initialization
	void Start () {
	
		// get the game object
		m_playerController = transform.Find("playerController").gameObject;
		m_playerModel = transform.Find("playerModel").gameObject;

		m_bullet = Resources.Load("bullet") as GameObject;
		m_HUD = GameObject.Find("HUD");

		m_spriteWithLight = new Material(Shader.Find("Sprites/Diffuse"));
		// The bullet material is set on the shared prefab, so all player bullets use the lit
		// material.
		m_playerModel.renderer.material = m_spriteWithLight;
		m_bullet.renderer.material = m_spriteWithLight;

		// initilise variables
		m_health = 100;
		m_acceleration = 2;
		m_maxSpeed = 4;
		m_speed = 1;
		m_rotation = 40;
		m_nextFire = 0;
		m_fireDelay = 0.15f;
		m_damage = 5;
		m_score = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		// once the model is gone only restart and quit are left
		if (!m_playerModel)
		{
			QuitOrRestart();
			return;
		}

		MoveInput();

		WeaponSelect();

		// function calls
		RotateShip();

		Move();

		Shoot();

		if(m_grow)
		{
			m_playerModel.transform.localScale += new Vector3(5, 5, 0) * Time.deltaTime;

			if (m_playerModel.transform.localScale.x > 1.5f)
				if (m_playerModel.transform.localScale.y > 1.5f)
					m_grow = false;
		}
		else
		{
			if(m_playerModel.transform.localScale.x > 1)
			{
				if(m_playerModel.transform.localScale.y > 1)
				{
					m_playerModel.transform.localScale -= new Vector3(5, 5, 0) * Time.deltaTime;
					if(m_playerModel.transform.localScale.x < 1)
					{
						if(m_playerModel.transform.localScale.y < 1)
							m_playerModel.transform.localScale = new Vector3(1, 1, 1);
					}
				}
			}
		}

        // if dead set dying anim
        if (m_health <= 0)
        {
            m_health = 0;
            Dead();
        }

		QuitOrRestart();
	}

	// how the player gets input
	void MoveInput()
	{
		// if up is pressed add to the speed
		if (Input.GetKey(KeyCode.W) && m_speed < m_maxSpeed)
		{
			m_speed += m_acceleration * Time.deltaTime;
			// Speed is clamped at the 4 unit maximum; braking stops at 0.5, so the ship never
			// stops.
			if (m_speed > m_maxSpeed)
				m_speed = m_maxSpeed;
		}

		// if down is pressed subtract from the speed
		else if (Input.GetKey(KeyCode.S) && m_speed > 0)
		{
			m_speed -= 1 * Time.deltaTime;
			// toomuch floating so lock it
			if (m_speed < 0.5f)
				m_speed = 0.5f;
		}

		// The model lerps slightly slower than the controller moves, so it trails behind; the
		// camera uses this value minus 0.1 so it lags a little more.
		m_modelSpeed = m_speed - 0.25f;

		// preportonal to the mover  so rotation dosent scuff at alowspeeds
		m_rotation = 40 * m_speed;

	}

	// rotates the ship on command
	void RotateShip()
	{
		// if A is pressed rotate the ship
		if (Input.GetKey(KeyCode.A) && m_speed > 0)
		{
			// Turn rate is 40 times speed, so at the 0.5 minimum the ship turns 20 degrees a
			// second.
			m_playerController.transform.Rotate(new Vector3(0,0,m_rotation)*Time.deltaTime);
		}
		// if D is pressed rotate the ship
		if (Input.GetKey(KeyCode.D) && m_speed > 0)
		{
			m_playerController.transform.Rotate(new Vector3(0,0,-m_rotation)*Time.deltaTime);
		}
	}

	// move the ship
	void Move()
	{
		// set the position of the parent
		m_playerController.transform.position += m_speed*m_playerController.transform.up*Time.deltaTime;


		// the model should lerp to the position
		m_playerModel.transform.position = Vector3.Lerp(m_playerModel.transform.position, m_playerController.transform.position, 
		                                                m_modelSpeed*Time.deltaTime);

		// the model should lerp to the rotation
		m_playerModel.transform.rotation = Quaternion.Lerp(m_playerModel.transform.rotation, m_playerController.transform.rotation, 
		                                                   m_modelSpeed*Time.deltaTime);

		// move the camera over the plaer
		Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(m_playerModel.transform.position.x, m_playerModel.transform.position.y, Camera.main.transform.position.z), (m_modelSpeed-0.1f)*Time.deltaTime);
	}
	
	// player shooting
	void Shoot()
	{
		// The fire delay limits shots to about 6.7 a second with weapon 1 and 0.8 a second with
		// weapon 4.
		if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.LeftControl))
		{
			// time passed the next fire
			if (Time.time >= m_nextFire)
			{
				// next fire increasing
				m_nextFire = Time.time + m_fireDelay;

				// create the bullet
				GameObject bullet = 
				Instantiate(m_bullet, m_playerModel.transform.position, m_playerModel.transform.rotation) as GameObject;

				bullet.GetComponent<bulletScript>().SetDamage(m_damage);

				m_grow = true;
			}
		}
	}

	// selects the differnt weapon
	void WeaponSelect()
	{
		// key 1 sets the damage of the weapon to 5
		if (Input.GetKey(KeyCode.Alpha1))
        {
            // Each weapon trades rate for damage: 5/0.15s, 10/0.35s, 30/0.6s and 50/1.25s, which
            // is roughly 33, 29, 50 and 40 damage a second.
            m_damage = 5;
			m_fireDelay = 0.15f;
        }

		// key 2 sets the damage to 10
		else if (Input.GetKey(KeyCode.Alpha2))
        {
            m_damage = 10;
			m_fireDelay = 0.35f;
        }
		
		// key 3 sets the damage to 30
		else if (Input.GetKey(KeyCode.Alpha3))
        {
            m_damage = 30;
			m_fireDelay = 0.6f;
        }
		
		// key 4 sets the damage to 50
		else if (Input.GetKey(KeyCode.Alpha4))
        {
            m_damage = 50;
			m_fireDelay = 1.25f;
        }
	}

	// quit or restart the game
	void QuitOrRestart()
	{
		// exit the game when escape pressed
		if (Input.GetKey(KeyCode.Escape))
			Application.Quit();

		// r or reaching the score limit
		// restarts the scene
		if (Input.GetKey (KeyCode.R) || m_score >= 30)
			Application.LoadLevel("level");		
	}



	// function for the player to take damage
	public void TakeDamage(int damage)
	{
		m_health -= damage;
	}


	// add to score
	public void AddScore(int point)
	{
		m_score += point;
		m_HUD.GetComponent<UIScript>().UpdateString(m_score);
	}

	// return score
	public int GetScore()
	{
		return m_score;
	}

	// return health
	public int GetHealth()
	{
		return m_health;
	}

	void Dead()
	{
		// play dead animation and destory object once played
		m_playerModel.transform.localScale += new Vector3(50, 50, 0) * Time.deltaTime;
		// The model is destroyed once it has faded out; the player object stays so that R and
		// Escape still work.
		if (m_playerModel.GetComponent<playerCollisionScript>().ChangeAlpha() <= 0)
			Destroy(m_playerModel);
	}
}
