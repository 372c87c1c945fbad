/*
 * Drives a scene from the command line. Main builds the named scene through Scenes.Start, passing
 * the remaining arguments as settings. It then hands each line of standard input to Move, echoing
 * the line first. Move turns a line into engine frames (wait, click), a mouse position (aim), a
 * printout (show) or one of the scene's registered events. Show prints the level header, then each
 * active object's components and the game's statics, then the GUI text, the reports and the unlock
 * popup. Show also runs once when input ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// dotnet run --project example -- SCENE [name=value ...], then one move a line on standard input:
/// wait S, aim X Y, click, press NAME, over NAME, out NAME, show.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Invariant culture makes float.Parse and ToString("F1") use a dot on any machine, so
		// "wait 0.5" parses the same everywhere.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// For the arguments Level3 gold=50, the scene is Level3 and the settings are just gold=50;
		// with no arguments at all, args[0] throws.
		Scenes.Start(args[0], new List<string>(args).GetRange(1, args.Length - 1).ToArray());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// The echo puts each move above its own output in the transcript.
			Console.WriteLine("> " + line);
			Move(line);
		}
		Show();
	}

	public static void Move(string line)
	{
		// Empty entries are dropped, so "aim  10 20" still gives three words.
		string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Engine.Run steps Math.Round(S / 0.02) frames, so "wait 1" is 50 frames; a missing or
		// non-numeric number throws and ends the run.
		if (w[0] == "wait") Engine.Run(float.Parse(w[1]));
		else if (w[0] == "aim") Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
		else if (w[0] == "click") Engine.Click();
		else if (w[0] == "show") Show();
		else if (Scenes.events.ContainsKey(line.Trim()) && GameObject.Find(w[1]) != null && (w[0] != "press" || GameObject.Find(w[1]).GetComponent<Button>().interactable))
		{
			// The dictionary is keyed on the trimmed line, so inner spaces must be single: "press
			// Next" passes the split but misses the key and falls through to the "no such move"
			// message.
			Scenes.events[line.Trim()]();
			// One frame follows the event, so the scripts react (and a requested level load
			// happens) before the next line is read.
			Engine.Step();
		}
		else Console.WriteLine("no such move here now: " + line);
	}

	public static void Show()
	{
		// ", frozen" appears whenever the time scale is 0, as pausing sets it.
		Console.WriteLine("level: " + Application.loadedLevelName + ", " + Time.timeSinceLevelLoad.ToString("F1") + " s" + (Time.timeScale == 0 ? ", frozen" : ""));
		// Objects yields only active objects, parents before children, so a hidden menu and its
		// children print nothing until shown.
		foreach (GameObject o in Engine.Objects())
		{
			Vector3 at = o.transform.position;
			// World position, rounded to whole units.
			string where = " at (" + at.x.ToString("F0") + ", " + at.y.ToString("F0") + ")";
			AudioSource music = o.GetComponent<AudioSource>();
			if (music != null && music.isPlaying && music.clip != null) Console.WriteLine("music: " + music.clip.name + (AudioListener.pause ? " (paused)" : ""));
			if (o.GetComponent<Text>() != null) Console.WriteLine(o.name + ": " + o.GetComponent<Text>().text);
			if (o.GetComponent<Slider>() != null) Console.WriteLine(o.name + ": " + o.GetComponent<Slider>().value + " / " + o.GetComponent<Slider>().maxValue);
			Image image = o.GetComponent<Image>();
			// Alpha is printed only when it is below 1, and ", off" only when the image is
			// disabled.
			if (image != null) Console.WriteLine(o.name + ": image " + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : ", off") + (image.color.a < 1 ? ", alpha " + image.color.a.ToString("F2") : ""));
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			Renderer renderer = o.GetComponent<Renderer>();
			if (renderer != null && renderer.material != null) Console.WriteLine(o.name + ": material " + renderer.material.name);
			if (sprite != null && sprite.sprite != null) Console.WriteLine(o.name + ": sprite " + sprite.sprite.name);
			string flags = "";
			// GetBool is false for a name that was never set, so only raised flags are listed.
			foreach (string flag in new string[] { "isNearTower", "isGoingBack", "isSmashing", "isShooting", "isBlocking", "isTaunting", "isDead" })
				if (o.GetComponent<Animator>() != null && o.GetComponent<Animator>().GetBool(flag)) flags += " " + flag;
			// A monster needs both the tag and a HealthScript; templates kept out by Engine.Prefab
			// never print.
			if (o.tag == "Monster" && o.GetComponent<HealthScript>() != null) Console.WriteLine("monster " + o.name + where + ", HP " + o.GetComponent<HealthScript>().HP + flags);
			if (o.GetComponent<SmallBugScript>() != null) Console.WriteLine("small bug " + o.name + where + ", HP " + o.GetComponent<SmallBugScript>().HP + flags);
			if (o.GetComponent<Button>() != null) Console.WriteLine(o.name + ": button" + (o.GetComponent<Button>().interactable ? "" : ", off"));
			if (o.tag == "RaananCollider") Console.WriteLine("Raanan" + where);
			// Conrad's HP is read from the static staticHP, not from the instance.
			if (o.GetComponent<ConradScript>() != null) Console.WriteLine("Conrad" + where + ", HP " + ConradScript.staticHP + (ConradScript.conradCanFight ? ", can fight" : "") + (EndFightSystem.movementStop ? ", movement stopped" : "") + (EndFightSystem.conradIsDeath ? ", dead" : ""));
			if (o.name.EndsWith("Effect")) Console.WriteLine("effect " + o.name + " shown");
			if (o.GetComponent<SpikesSkill>() != null) Console.WriteLine("spikes" + where + ", damage " + SpikesSkill.spikesDMG + ", HP " + SpikesSkill.SpikesHP);
			if (o.GetComponent<ParticleSystem>() != null && o.GetComponent<ParticleSystem>().IsAlive()) Console.WriteLine("particle " + o.name + where + " playing");
			// For a rotation about z alone, z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) is θ;
			// z = w ≈ 0.707 prints 90.
			if (o.name == "Beam" && o.GetComponent<Renderer>().enabled) Console.WriteLine("freeze beam shown" + where + ", angle " + (2 * Math.Atan2(o.transform.parent.rotation.z, o.transform.parent.rotation.w) * 180 / Math.PI).ToString("F0"));
			if (o.GetComponent<ArrowRotator>() != null) Console.WriteLine("arrow" + where + ", angle " + (2 * Math.Atan2(o.transform.rotation.z, o.transform.rotation.w) * 180 / Math.PI).ToString("F0") + (sprite.enabled ? "" : ", hidden"));
		}
		// GUI.texts is cleared and refilled on every Step, so this shows the last frame's OnGUI
		// output.
		foreach (string text in GUI.texts) Console.WriteLine("GUI: " + text);
		foreach (string report in Social.reported) Console.WriteLine("reported (answered false): " + report);
		// The popup prints only while its flag is set.
		if (PlayerActions.showAchievementUnlock) Console.WriteLine("achievement unlocked: " + PlayerActions.achievementName);
	}
}
