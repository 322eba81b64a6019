/*
 * The start: does the host's part for the game's scripts on the engine stand-in. It registers the
 * scenes, loads the main menu and reads commands, one a line: "hold NAME VALUE" holds an input axis
 * or button, "click LABEL" clicks a GUI button, "run N" runs N frames and prints the state. It ends
 * at the end of input, or once the game has asked to quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Engine.Start(0);
string line;
while (!Engine.quitAsked && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length < 2)
		continue;
	string rest = string.Join(" ", words.Skip(1));
	if (words[0] == "hold")
		Engine.Hold(string.Join(" ", words[1..^1]), float.Parse(words[^1]));
	else if (words[0] == "click")
		Engine.Click(rest);
	else if (words[0] == "run") {
		for (int i = 0; i < int.Parse(rest); i++)
			Engine.Frame();
		PrintState();
	}
}

static void PrintState() {
	Console.WriteLine($"time {Time.time:0.00}, level {Application.loadedLevel}, timeScale {Time.timeScale}, quit asked {Engine.quitAsked}");
	Console.WriteLine("gui: " + string.Join(" | ", Engine.drawn));
	foreach (GameObject o in Engine.objects) {
		string state = $"{o.name} {(o.activeSelf ? "active" : "inactive")} {o.transform.position} scale.x {o.transform.localScale.x}";
		if (o.GetComponent<GUIText>())
			state += " text " + o.GetComponent<GUIText>().text;
		if (o.GetComponent<Renderer>())
			state += " offset " + o.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		if (o.GetComponent<Skybox>())
			state += " sky " + o.GetComponent<Skybox>().material?.name;
		Console.WriteLine(state);
	}
}
