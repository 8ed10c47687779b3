// The start: reads lines of held keys and a frame count, runs the frames and prints the game's state.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Level.Load();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A number sets how many frames the line runs (the last number wins), and each key
			// name is held for this line only, because the set is cleared first.
			int frames = 1;
			string unknown = null;
			Engine.keys.Clear();
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				if (int.TryParse(word, out int count))
					frames = count;
				else if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
					Engine.keys.Add(key);
				else
					unknown ??= word;
			// A line with any unknown word runs no frames, and only its first unknown word is
			// reported, through ??=.
			if (unknown != null)
			{
				Console.WriteLine("unknown key: " + unknown);
				continue;
			}
			// Quitting mid-line stops the frames at once, but the state is still printed before
			// "quit".
			for (int i = 0; i < frames && !Engine.quit; i++)
				Engine.Frame();
			Print();
			if (Engine.quit)
			{
				Console.WriteLine("quit");
				return;
			}
		}
	}

	static void Print()
	{
		GameObject model = GameObject.Find("playerModel");
		string ship = model ? $"({model.transform.position.x:F2}, {model.transform.position.y:F2})" : "destroyed";
		Console.WriteLine($"time {Time.time:F2}  ship {ship}  enemies {Count(obj => obj.name == "Enemy")}  bullets {Count(obj => obj.tag == "bullet")}  enemy bullets {Count(obj => obj.tag == "enemyBullet")}");
		// GUI.drawn holds only the last frame's OnGUI boxes; a box shows its image's name, or else
		// its text.
		Console.WriteLine("HUD: " + string.Join(", ", GUI.drawn.Select(box => $"{box.image?.name ?? box.text} at {box.rect.x},{box.rect.y} {box.rect.width}x{box.rect.height}")));
	}

	static int Count(Func<GameObject, bool> which) => Engine.scene.Count(which);
}
