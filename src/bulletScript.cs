using UnityEngine;

/// <summary>
/// Base bullet that flies along its own up axis and destroys itself once its lifetime passes; the
/// damage is set by whoever fires it.
/// </summary>
public class bulletScript : MonoBehaviour {

	// variable declarations
	// serialized variables are editable in the inspector
	protected int m_damage;
	[SerializeField] protected float m_lifetime;
	[SerializeField] protected float m_speed;


	// Use this for initialization
	public virtual void Start () {

		// counts the lifetime of the bullet
		// speed paramater used to move the bullet
		m_lifetime = Time.time + 1;
		// Start overwrites the inspector values, so lifetime is always one second from spawn and
		// speed is always 10.
		m_speed = 10;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		// muves the bullet
		transform.position += m_speed*transform.up*Time.deltaTime;

		// if the lifetime expires destroy the bullets
		if (Time.time > m_lifetime)
			Destroy(gameObject);
	}


	// function used to set damage
	public void SetDamage(int damage)
	{
		m_damage = damage;
	}

	// returns the dame of the bullet(ON FIRE!!)
	public int GetDamage()
	{
		return m_damage;
	}
}
