using UnityEngine;

public class AIManagerScript : MonoBehaviour
{

	private GameObject m_enemy;
	// Use this for initialization
	void Start()
	{
		m_enemy = Resources.Load("Enemy") as GameObject;

		// The nested loops spawn a six by six grid of 36 enemies, from -18 to 12 on each axis in
		// steps of 6; the upper bound is exclusive, so 18 is never used.
		for (int i = -18; i < 18; i += 6)
		{
			for (int j = -18; j < 18; j += 6)
			{
				Instantiate(m_enemy, new Vector3(i, j, 0.95f), m_enemy.transform.rotation);
			}

		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
