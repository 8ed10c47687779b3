using UnityEngine;

/// <summary>
/// Enemy bullets live 1.3 seconds at speed 7, which gives a range of about 9.1 units.
/// </summary>
public class enemyBulletScript : bulletScript {

	// Use this for initialization
	public override void Start () {

		// counts the lifetime of the bullet
		// speed paramater used to move the bullet
		m_lifetime = Time.time + 1.3f;
		m_speed = 7;
	}

}
