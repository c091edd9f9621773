// Plays the engine's part: loads the level given as the first argument (1 to 6, default 1), builds
// the scene, runs one frame, then reads a command a line: click NAME, wait SECONDS, show NAME.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// A first argument that is not an integer makes int.Parse throw before any object exists.
Application.loadedLevel = args.Length > 0 ? int.Parse(args[0]) : 1;
Scene.Build();
// One frame runs every behaviour's Start and first Update, so the first command sees a started
// scene.
Engine.Step(1f / 60);

string line;
while ((line = Console.ReadLine()) != null) {
	// Splitting at the first space only keeps a name with spaces whole: "click Play Btn" gives
	// "click" and "Play Btn".
	var words = line.Trim().Split(' ', 2);
	string argument = words.Length > 1 ? words[1].Trim() : "";
	// Unlike GameObject.Find, this lookup also finds inactive objects, so hidden ones can still be
	// shown; where several share a name, the first created wins.
	var target = Engine.objects.FirstOrDefault(o => o.name == argument);
	// A wait whose seconds do not parse, such as "wait abc", falls through to the unknown-command
	// error.
	if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		Engine.Step(seconds);
	else if (words[0] != "click" && words[0] != "show")
		Console.WriteLine("error: unknown command: " + line);
	else if (target == null)
		Console.WriteLine("error: no object named " + argument);
	else if (words[0] == "click")
		Engine.Click(target);
	else
		Console.WriteLine(Show(target));
}

static string Show (GameObject target)
{
	var transform = target.transform;
	var parts = new List<string> { target.name, "active=" + target.activeSelf, "position=" + transform.localPosition, "angles=" + transform.localEulerAngles, "scale=" + transform.localScale };
	if (target.collider)
		parts.Add("collider=" + target.collider.enabled);
	if (target.renderer) {
		var material = target.renderer.material;
		parts.Add("renderer=" + target.renderer.enabled);
		parts.Add("texture=" + (material.mainTexture == null ? "none" : material.mainTexture.name));
		parts.Add("alpha=" + material.color.a.ToString("0.##", CultureInfo.InvariantCulture));
	}
	// A SpriteText is preferred over a GUIText; with neither, no text part is printed.
	string text = target.GetComponent<SpriteText>() ? target.GetComponent<SpriteText>().text : target.guiText ? target.guiText.text : null;
	if (text != null)
		parts.Add("text=\"" + text.Replace("\n", "\\n") + "\"");
	if (target.rigidbody)
		parts.Add("velocity=" + target.rigidbody.velocity);
	return string.Join(" ", parts);
}
