/*
 * Exercises the example level through the stub engine, frame by frame, with xUnit. Each test
 * rebuilds the level with Level.Load, whose Engine.Load removes every scene object first, then
 * drives Engine.Frame through Run while holding keys, and reads positions, components, GUI.drawn
 * and the player script back. Enemy swaps the spawned grid for a single enemy by taking AIManager
 * out of the scene before any frame, so its Start never runs. Time.time is not reset by
 * Level.Load, so it keeps growing from test to test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// the example's level after its first frame
	static void Load()
	{
		Level.Load();
		// One frame, so every behaviour of the new level has had its Start.
		Run(1 / 60f);
	}

	// holds the keys for that many seconds of frames
	static void Run(float seconds, params KeyCode[] keys)
	{
		Engine.keys.Clear();
		Engine.keys.UnionWith(keys);
		// Rounding turns seconds into whole frames despite float error: 0.5 s gives 30 frames, and
		// 1.3 - 0.5 - 2/60 s gives 46.
		for (int i = 0; i < System.Math.Round(seconds * 60); i++)
			Engine.Frame();
	}

	// the example's level with one enemy at (x, y) in place of the grid, after its first frame
	static GameObject Enemy(float x, float y)
	{
		Level.Load();
		// Engine.Frame starts only behaviours found in the scene, so a manager removed before its
		// first frame never runs.
		Engine.scene.Remove(GameObject.Find("AIManager"));
		GameObject enemy = Object.Instantiate(Resources.Load("Enemy") as GameObject, new Vector3(x, y, 0.95f), Quaternion.identity);
		Run(1 / 60f);
		return enemy;
	}

	static playerScript Player => GameObject.Find("player").GetComponent<playerScript>();

	// a bullet of the given kind and damage, fired from where the target is
	static GameObject Shoot(string kind, int damage, Transform target)
	{
		GameObject bullet = Object.Instantiate(Resources.Load(kind) as GameObject, target.position, Quaternion.identity);
		bullet.GetComponent<bulletScript>().SetDamage(damage);
		return bullet;
	}

	static GameObject[] All(string name) => Engine.scene.Where(obj => obj.name == name).ToArray();
	static Transform Find(string name) => GameObject.Find(name).transform;

	[Fact]
	public void StartSpawnsTheSixBySixGrid()
	{
		Load();
		// Range(-3, 6) yields -3 to 2, so the cells run from -18 to 12 in steps of 6, in the same
		// x-then-y order that OrderBy gives the tuples.
		var grid = from x in Enumerable.Range(-3, 6) from y in Enumerable.Range(-3, 6) select (x * 6f, y * 6f);
		Assert.Equal(grid, All("Enemy").Select(enemy => (enemy.transform.position.x, enemy.transform.position.y)).OrderBy(cell => cell));
	}

	[Fact]
	public void WAndSSetTheSpeedAndAAndDTurn()
	{
		Enemy(40, 40);
		Transform controller = Find("playerController");
		Run(3, KeyCode.W);
		Vector3 from = controller.position;
		Run(1);
		// The speed set by W holds once the key is released: 4 units over the next second, to two
		// decimal places.
		Assert.Equal(4, Vector3.Distance(from, controller.position), 2);
		Assert.True(Vector3.Distance(Find("playerModel").position, controller.position) < 2);
		Assert.True(Vector3.Distance(Camera.main.transform.position, controller.position + new Vector3(0, 0, -10)) < 3);
		Run(5, KeyCode.S);
		from = controller.position;
		Run(1);
		Assert.Equal(0.5, Vector3.Distance(from, controller.position), 2);
		Run(1, KeyCode.A);
		Assert.True(controller.up.x < -0.3f);
		Run(2, KeyCode.D);
		Assert.True(controller.up.x > 0.3f);
	}

	[Fact]
	public void EachWeaponFiresItsDamageAtItsDelay()
	{
		var weapons = new[] { (KeyCode.Alpha1, 5, 0.15f, KeyCode.Space), (KeyCode.Alpha2, 10, 0.35f, KeyCode.LeftControl), (KeyCode.Alpha3, 30, 0.6f, KeyCode.Space), (KeyCode.Alpha4, 50, 1.25f, KeyCode.Space) };
		foreach (var (weapon, damage, delay, fire) in weapons)
		{
			Enemy(40, 40);
			var shots = new HashSet<GameObject>();
			// delay × 150 frames is 2.5 delays of time, so shots fall at 0, delay and 2·delay,
			// which is three bullets; the set counts each bullet once, however many frames it
			// lives.
			for (int i = 0; i < delay * 150; i++)
			{
				Run(1 / 60f, weapon, fire);
				shots.UnionWith(Engine.scene.Where(obj => obj.tag == "bullet"));
			}
			Assert.Equal(3, shots.Count);
			Assert.All(shots, shot => Assert.Equal(damage, shot.GetComponent<bulletScript>().GetDamage()));
		}
	}

	[Fact]
	public void BulletsFlyAlongTheirUpAxisUntilTheirLifetimeEnds()
	{
		Load();
		foreach (var (name, speed, lifetime) in new[] { ("bullet", 10f, 1f), ("enemyBullet", 7f, 1.3f) })
		{
			Vector3 right = new Vector3(1, 0, 0);
			// With forward (0,0,1) and upwards (1,0,0), LookRotation gives x = (0,-1,0) and y =
			// (1,0,0), so the bullet's up axis points along +x.
			GameObject bullet = Object.Instantiate(Resources.Load(name) as GameObject, new Vector3(50, 50, 0), Quaternion.LookRotation(Vector3.forward, right));
			Run(1 / 60f);
			Vector3 from = bullet.transform.position;
			Run(0.5f);
			Assert.Equal(speed * 0.5f, Vector3.Dot(bullet.transform.position - from, right), 3);
			// Spawn frame, 30 frames and then lifetime × 60 - 32 more leaves the bullet one frame
			// short of its lifetime (59 of 60 frames for "bullet"), and the 4 frames after that
			// take it past.
			Run(lifetime - 0.5f - 2 / 60f);
			Assert.True(bullet);
			Run(4 / 60f);
			Assert.False(bullet);
		}
	}

	[Fact]
	public void ABulletThatKillsAnEnemyScoresAPoint()
	{
		GameObject enemy = Enemy(0, 20);
		Vector3 size = enemy.transform.localScale;
		// a contact counts once while the two overlap, so a 5 damage bullet leaves the enemy alive
		Shoot("bullet", 5, enemy.transform);
		Run(0.5f);
		Assert.True(enemy);
		Shoot("bullet", 50, enemy.transform);
		Run(3 / 60f);
		// On death the enemy first grows and fades, and is removed about half a second later.
		Assert.True(enemy.transform.localScale.x > size.x);
		Assert.True(enemy.GetComponent<SpriteRenderer>().color.a < 1);
		Run(0.5f);
		Assert.False(enemy);
		// The marker has no parent (see the wandering test), so the enemy's removal does not take
		// it along; it must be gone by other means.
		Assert.Empty(All("goTo"));
		Assert.Equal(1, Player.GetScore());
	}

	[Fact]
	public void AnEnemyBulletHitsThePlayerOnceAndTintsIt()
	{
		Enemy(40, 40);
		Transform model = Find("playerModel");
		GameObject bullet = Shoot("enemyBullet", 2, model);
		Run(1 / 60f);
		// 100 - 2 = 98 after a single frame, and the bullet is destroyed in that same frame.
		Assert.Equal(98, Player.GetHealth());
		Assert.False(bullet);
		Assert.True(model.GetComponent<SpriteRenderer>().color.g < 1);
		Run(2.1f);
		Assert.Equal(Color.white, model.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void ThePlayerDiesAndTheEnemiesStop()
	{
		GameObject enemy = Enemy(0, 8);
		Player.TakeDamage(100);
		Run(3 / 60f);
		Assert.True(Find("playerModel").localScale.x > 1);
		Assert.True(Find("playerModel").GetComponent<SpriteRenderer>().color.a < 1);
		Run(1);
		Assert.Null(GameObject.Find("playerModel"));
		Vector3 at = enemy.transform.position;
		Run(2);
		Assert.Equal(at, enemy.transform.position);
		Assert.DoesNotContain(Engine.scene, obj => obj.tag == "enemyBullet");
		// R still restarts once the ship is gone
		Run(1 / 60f, KeyCode.R);
		// The reload runs at the end of the R frame; this next frame starts the rebuilt
		// behaviours.
		Run(1 / 60f);
		Assert.Equal(100, Player.GetHealth());
	}

	[Fact]
	public void AnEnemyWandersTurnsToItsMarkerAndClosesOnIt()
	{
		GameObject enemy = Enemy(20, 0);
		Transform goTo = Find("goTo");
		Assert.Null(goTo.parent);
		Assert.True(System.Math.Abs(goTo.position.x - 20) <= 5 && System.Math.Abs(goTo.position.y) <= 5);
		// at right angles to its heading, where a turn by the cosine never starts
		Vector3 marker = goTo.position = enemy.transform.position + new Vector3(4, 0, 0);
		Run(0.5f);
		Vector3 ahead = goTo.position - enemy.transform.position;
		// A dot product above 0.99 means the heading is within about 8 degrees of the marker.
		Assert.True(Vector3.Dot(enemy.transform.up, ahead.normalized) > 0.99f);
		Assert.True(ahead.magnitude < 3);
		Run(4);
		Assert.NotEqual(marker, goTo.position);
		Assert.DoesNotContain(Engine.scene, obj => obj.tag == "enemyBullet");

		// within 5 units of the player the marker is the player's model
		Enemy(3, 0);
		Assert.True(Vector3.Distance(Find("playerModel").position, Find("goTo").position) < 0.1f);
	}

	[Fact]
	public void AnEnemyInRangeShootsAtThePlayerAndPulses()
	{
		GameObject enemy = Enemy(3, 4);
		GameObject shot = Engine.scene.Single(obj => obj.tag == "enemyBullet");
		Vector3 aim = Find("playerModel").position - shot.transform.position;
		aim.z = 0;
		Assert.True(Vector3.Dot(shot.transform.up, aim.normalized) > 0.99f);
		Assert.Equal(2, shot.GetComponent<bulletScript>().GetDamage());
		float size = enemy.transform.localScale.x;
		Run(1 / 60f);
		Assert.True(enemy.transform.localScale.x > size);
		var shots = new HashSet<GameObject> { shot };
		// 290 more frames, about 4.8 s after the first shot, add exactly one more enemy bullet.
		for (int i = 0; i < 290; i++)
		{
			Run(1 / 60f);
			shots.UnionWith(Engine.scene.Where(obj => obj.tag == "enemyBullet"));
		}
		Assert.Equal(2, shots.Count);
	}

	[Fact]
	public void TheHudShowsHealthAndScore()
	{
		Enemy(40, 40);
		Assert.Equal(new[] { 200f, 200f }, GUI.drawn.Take(2).Select(box => box.rect.width));
		Player.TakeDamage(30);
		Player.AddScore(1);
		Run(1 / 60f);
		// The second box shrinks with health: 200 × 70 / 100 = 140.
		Assert.Equal(new[] { 200f, 140f }, GUI.drawn.Take(2).Select(box => box.rect.width));
		Assert.Equal("Score: 1", GUI.drawn[2].text);
	}

	[Fact]
	public void RAndAScoreOf30RestartTheLevel()
	{
		Load();
		Player.AddScore(30);
		// A score of 30 restarts the level within two frames, so the score is back at 0.
		Run(2 / 60f);
		Assert.Equal(0, Player.GetScore());
		Player.TakeDamage(10);
		Run(1 / 60f, KeyCode.R);
		Run(1 / 60f);
		Assert.Equal(100, Player.GetHealth());
		// 36 enemies is the full 6 × 6 grid again.
		Assert.Equal(36, All("Enemy").Length);
	}

	[Fact]
	public void TheExampleRefusesAnUnknownKeyAndEscapeQuits()
	{
		var output = new StringWriter();
		System.Console.SetOut(output);
		// Line one runs 60 frames, "foo" only reports, and "Escape 1" runs frame 61 (time 1.02)
		// and quits, so "60" is never read; the output's seven pieces end with an empty one after
		// the last newline.
		System.Console.SetIn(new StringReader("W 60\nfoo 5\nEscape 1\n60\n"));
		Time.time = 0;
		Program.Main();
		// Main leaves quit set, so it is cleared for the tests that run after this one.
		Engine.quit = false;
		string[] lines = output.ToString().Split(System.Environment.NewLine);
		Assert.Equal("unknown key: foo", lines[2]);
		Assert.StartsWith("time 1.02", lines[3]);
		Assert.Equal("quit", lines[5]);
		Assert.Equal(7, lines.Length);
	}
}
