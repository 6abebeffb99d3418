// The start: does the engine's part for the first scene. It creates the scene's objects (the persistent
// GlobalController, StartScene with its background sprite and two logos), hands StartScene its fields as the
// scene would, and runs frames on the engine stand-in until the game asks for the next level.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Program
{
	static void Main()
	{
		new GameObject("GlobalController").AddComponent<GlobalController>();

		GameObject scene = new GameObject("StartScene");
		scene.SetActive(false);
		tk2dSprite background = new GameObject("bg").AddComponent<tk2dSprite>();
		background.color = Color.black;
		GameObject logo0 = new GameObject("logo_0");
		GameObject logo1 = new GameObject("logo_1");
		logo1.SetActive(false);
		StartScene start = scene.AddComponent<StartScene>();
		SetField(start, "spr_bg", background);
		SetField(start, "obj_logos", new List<GameObject> { logo0, logo1 });
		scene.SetActive(true);

		string shown = null;
		for (int frame = 0; Engine.RequestedLevel == null && frame < 600; frame++)
		{
			Engine.Frame(1f / 60f);
			float alpha = background.color.a;
			string now = (logo0.activeSelf ? "logo_0" : "logo_1") + (alpha < 0.01f ? " shown" : alpha > 0.99f ? " behind black" : null);
			if (now.Contains(" ") && now != shown)
				Console.WriteLine("{0,5:0.00}s  {1}", Time.time, shown = now);
		}
		Console.WriteLine("level asked for: " + (Engine.RequestedLevel ?? "none"));
	}

	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
