// The host's part that Unity would play: loads a level, holds the axes, runs the frames on the
// stand-in engine and prints what a player would see once a second.
// dotnet run --project example -- LEVEL [SECONDS] [AXIS=VALUE ...]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

string level = args.Length > 0 ? args[0] : "FirstLevel";
float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10;
Levels.Start(level);
Engine.Step(); // the level's first frame, on its feet before a key is held
foreach (string[] axis in args.Skip(2).Select(a => a.Split('=')))
	Engine.Hold(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));

for (int second = 1; second <= seconds; second++)
{
	Engine.Run(1);
	GameObject player = Find("Player") ?? Find("Gluten");
	PlayerLifeController life = player.GetComponent<PlayerLifeController>();
	Text caption = Find("Caption")?.GetComponent<Text>();
	Image gameOver = Find("Game over")?.GetComponent<Image>();
	GameObject camera = Find("Camera");
	Console.WriteLine($"{second,3}s {Application.loadedLevelName,-10} {player.name} {player.transform.position}"
		+ (life == null ? "" : $" life {life.life}{(life.isExtinct ? " extinct" : "")}")
		+ (camera == null ? "" : $" | camera {camera.transform.position}")
		+ (caption?.color.a == 1 ? $" | \"{caption.text}\"" : "")
		+ (gameOver == null ? "" : $" | game over alpha {gameOver.color.a}")
		+ $" | {Engine.Objects.Count} objects");
}

static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
