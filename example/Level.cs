// The host's part: builds in code the level "level" and the prefabs that the scripts load by name.
using UnityEngine;

public static class Level
{
	// registers the level and loads it, at 60 frames a second
	public static void Load()
	{
		Time.deltaTime = 1 / 60f;
		Engine.levels["level"] = Build;
		Engine.Load("level");
	}

	static void Build()
	{
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		Sprite("background", 0).AddComponent<backgroundScript>();
		new GameObject("AIManager").AddComponent<AIManagerScript>();
		new GameObject("HUD").AddComponent<UIScript>();
		GameObject player = new GameObject("player");
		player.AddComponent<playerScript>();
		new GameObject("playerController").transform.parent = player.transform;
		Sprite("playerModel", 0.5f).AddComponent<playerCollisionScript>().transform.parent = player.transform;

		GameObject enemy = Sprite("Enemy", 0.5f);
		enemy.AddComponent<enemyScript>();
		new GameObject("goTo").transform.parent = enemy.transform;
		Engine.Asset(enemy);
		GameObject bullet = Sprite("bullet", 0.1f);
		bullet.tag = "bullet";
		bullet.AddComponent<bulletScript>();
		Engine.Asset(bullet);
		GameObject enemyBullet = Sprite("enemyBullet", 0.1f);
		enemyBullet.tag = "enemyBullet";
		enemyBullet.AddComponent<enemyBulletScript>();
		Engine.Asset(enemyBullet);
		Engine.Asset(new Texture2D { name = "healthTexture" });
		Engine.Asset(new Texture2D { name = "healthBackground" });
	}

	// an object with a blank placeholder sprite and, where it has a radius, a collider of that size
	static GameObject Sprite(string name, float radius)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<SpriteRenderer>();
		if (radius > 0)
			obj.AddComponent<CircleCollider2D>().radius = radius;
		return obj;
	}
}
