using UnityEngine;
using System.Collections;

/// <summary>
/// An enemy wanders toward a detached goTo marker, shoots when near the player, pulses on firing,
/// and fades out when its health reaches zero.
/// </summary>
public class enemyScript : MonoBehaviour {

	// variables
	private int m_health;
	private int m_damage;

	private float m_speed;
	private float m_nextFire;
	private float m_fireDelay;

	private GameObject m_player;
	private GameObject m_playerCode;
	private GameObject m_goTo;
	private GameObject m_bullet;

	private Material m_spriteWithLight;

	private bool m_finishedDying;
	private bool m_grow;
	private Vector3 m_size;

	// Use this for initialization
	void Start () {

		m_speed = 3;
		m_nextFire = 0;
		m_fireDelay = 2.5f;

		m_damage = 2;
		// Random health from 10 to 40 also sets the size, so a 30 health enemy is scaled to 3.
		m_health = (int)RandomGen(10, 40);

		m_size = new Vector3(m_health*0.1f, m_health*0.1f, m_health*0.1f);
		transform.localScale = m_size;

		m_playerCode = GameObject.Find("player");
		m_player = GameObject.Find("playerModel");
		m_bullet = Resources.Load("enemyBullet") as GameObject;
		m_goTo = transform.FindChild("goTo").gameObject;
		m_goTo.transform.position = transform.position;
		// The marker is unparented so it stays put while the enemy moves; that means it has to be
		// destroyed on its own in Dead.
		m_goTo.transform.parent = null;

		StartCoroutine(PathFindingTick());

		m_spriteWithLight = new Material(Shader.Find("Sprites/Diffuse"));
		// This material change applies to the shared enemyBullet prefab, so every enemy bullet
		// spawned afterwards uses it.
		m_bullet.renderer.material = m_spriteWithLight;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// if the player hasmt been destroyed do the following
		if (m_player)
		{


			// move the enemy towards the playe
			transform.position += m_speed*transform.up*Time.deltaTime;

			// turn towards the target
			Vector3 lookAt = transform.up.normalized;
			Vector3 direction = m_goTo.transform.position - transform.position;
			direction = direction.normalized;

			float angleDiff = Vector3.Cross(lookAt, direction).z;
			// The cross product's z is the sine, signed by the side the target is on, so the enemy
			// turns toward the target.
			transform.Rotate(new Vector3(0, 0, Mathf.Rad2Deg * angleDiff));



			// enemy shoot at the player
			Shoot();


			// The pulse grows until both axes pass 1.5 times the base size, then shrinks back and
			// snaps to that size.
			if (m_grow)
			{
				transform.localScale += new Vector3(5, 5, 0) * Time.deltaTime;

				if (transform.localScale.x > m_size.x*1.5f)
					if (transform.localScale.y > m_size.y*1.5f)
						m_grow = false;
			}
			else
			{
				if (transform.localScale.x > m_size.x)
				{
					if (transform.localScale.y > m_size.y)
					{
						transform.localScale -= new Vector3(5, 5, 0) * Time.deltaTime;
						if (transform.localScale.x < m_size.x)
						{
							if (transform.localScale.y < m_size.y)
								transform.localScale = m_size;
						}
					}
				}
			}

	        // if dead set dying anim
	        if (m_health <= 0)
	        {
	            // Dead runs every frame until the alpha reaches zero, so the fade lasts about ten
	            // frames.
	            m_health = 0;
	            Dead();
	        }
		}
	}



	// enemy shoot at the player
	void Shoot()
	{
		// Range is 10 units; this uses m_player before the null check inside, so Update's check is
		// what guards this call.
		if (Vector3.Distance(m_player.transform.position, transform.position) < 10)
		{
			// time pasted the next fire
			if (Time.time >= m_nextFire)
			{
				// incremeant the fire time
				m_nextFire = Time.time + m_fireDelay;

				// if the player hasnt been destroys
				if (m_player)
				{

					// create the bullet
					GameObject bullet = Instantiate(m_bullet, transform.position, 
												   Quaternion.LookRotation(transform.forward, (m_player.transform.position - transform.position).normalized)
				                                   ) as GameObject;
					// set the bullets damage non zero
					bullet.GetComponent<bulletScript>().SetDamage(m_damage);

					m_grow = true;
				}
			}
		}
	}

	IEnumerator PathFindingTick()
	{
		while(true)
		{
			float randX = RandomGen(-5, 5);
			float randY = RandomGen(-5, 5);
			if(m_player) // if the player hasnt been destroyed
			{
				// Random offsets are within plus or minus 5, so the ±33 bounds always hold; the
				// real choice is whether the enemy wanders while more than 5 units away or heads
				// straight for the player once it is closer.
				if (randX < 33 && randX > -33 && randY < 33 && randY > -33 && Vector3.Distance(transform.position, m_player.transform.position) > 5)
					m_goTo.transform.position = new Vector3((transform.position.x + randX), (transform.position.y + randY), transform.position.z);
				else
					m_goTo.transform.position = m_player.transform.position;
			}

			// The marker is picked again every one to four seconds.
			yield return new WaitForSeconds(RandomGen(1, 4));
		}
	}

	// generate a random number
	float RandomGen(float min, float max)
	{
		return Random.Range(min, max);
	}



	// take damage
	public void TakeDamage(int damage)
	{
		m_health -= damage;
	}
	

	// see if the bullet has collided with the enemy
	void OnCollisionEnter2D(Collision2D col)
	{
		// null check
		if(col != null)
		{
			// bullet
			if(col.gameObject.tag == "bullet")
			{
				// damage enemy
				TakeDamage(col.gameObject.GetComponent<bulletScript>().GetDamage());
			}
		}
	}


	// when the enemy dies grow and fade it out, then score and destroy it
	void Dead()
	{
		// play dead animation
		transform.localScale += new Vector3(50, 50, 0) * Time.deltaTime;
	
	
		// fade out
		GetComponent<SpriteRenderer>().color = new Color(1,1,1, GetComponent<SpriteRenderer>().color.a - 0.1f);
		
		if(GetComponent<SpriteRenderer>().color.a <= 0)
		{
			// One point per kill goes to the player script on the player object, not on the model.
			m_playerCode.GetComponent<playerScript>().AddScore(1);
			Destroy(m_goTo);
			Destroy(this.gameObject);
		}
	}
}
