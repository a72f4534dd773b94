// Example host: does Unity's part for the game's scripts. It loads "Title", then reads lines from
// standard input, "[frames] [keys held]" or "click NAME", runs them and prints one line of what
// the screen shows after each. Debug output goes to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

Levels.Register();
Application.LoadLevel("Title");
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 2 && words[0] == "click")
	{
		Transform target = Engine.Active<Transform>().FirstOrDefault(t => t.gameObject.name == words[1]);
		if (target == null)
		{
			Console.WriteLine("nothing to click named " + words[1]);
			continue;
		}
		Engine.Click(target.gameObject);
		Engine.Frame();
	}
	else
	{
		bool counted = words.Length > 0 && int.TryParse(words[0], out _);
		string[] keys = words.Skip(counted ? 1 : 0).ToArray();
		string unknown = keys.FirstOrDefault(k => !Enum.IsDefined(typeof(KeyCode), k));
		if (unknown != null)
		{
			Console.WriteLine("unknown word: " + unknown);
			continue;
		}
		for (int i = 0; i < (counted ? int.Parse(words[0]) : 1); i++)
			Engine.Frame(keys.Select(Enum.Parse<KeyCode>).ToArray());
	}
	Console.WriteLine(Screen());
}

static string Screen()
{
	List<string> parts = new List<string> { F("{0:F2} s {1}", Time.time, Application.loadedLevelName) };
	foreach (TextMesh text in Engine.Active<TextMesh>())
		parts.Add("\"" + text.text + "\"" + (text.renderer?.material.color == Color.red ? " (red)" : ""));
	Camera camera = Camera.main;
	if (camera != null)
		parts.Add(F("camera {0} yaw {1} fov {2:F1}", camera.transform.position, Mathf.Round(camera.transform.rotation.eulerAngles.y) % 360, camera.fieldOfView));
	if (Engine.Active<SpeedIncrementer>().Count > 0)
		parts.Add(F("speed {0:F2}", PlayerData.Instance.CurrentSpeed));
	if (Engine.Active<BlockDestroyer>().Count > 0)
		parts.Add("blocks " + Engine.Active<BlockDestroyer>().Count);
	foreach (MusicManager music in Engine.Active<MusicManager>())
		parts.Add(F("music {0:F1} {1:F1}", music.track1.volume, music.track2.volume));
	if (Engine.Active<AmbientLightVomit>().Count > 0)
		parts.Add("ambient " + RenderSettings.ambientLight);
	return string.Join(" | ", parts);
}

static string F(string format, params object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);
