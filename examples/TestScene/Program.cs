/*
 * Runs the plugin's test scene as a console program. It gives the stub web server its priority
 * answer from priority.json beside the executable, then builds the Advertising GameObject and sets
 * up its network components before activating it. After that it adds either ShowBanner or Test to
 * a second GameObject. Each input line either switches the stub network, calls a public Test
 * method by name, or prints the commands, and Engine.Update runs after it. The loop ends at the
 * end of input or once Application.quitting has fired.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Plugin;
using UnityEngine;

/// <summary>
/// Does Unity's part for the plugin's test scene: builds the "Advertising" GameObject and the
/// scene's script (Test, or ShowBanner), runs frames, and reads a Test button or a network change
/// a line from standard input.
/// </summary>
public static class Program
{
	const int APPLICATION_ID = 1;
	const double SECONDS = 3;

	public static void Main(string[] args)
	{
		// Only an exact first argument "ShowBanner" picks that scene; any other argument, or none,
		// gives Test.
		bool showBanner = args.Length > 0 && args[0] == "ShowBanner";
		bool quit = false;
		// The loop checks the flag before it reads each line, so a Quit raised during the frames
		// after a command stops it.
		Application.quitting += () => quit = true;
		Stubs.WebServer.SetPriority(APPLICATION_ID, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "priority.json")).Trim());

		GameObject advertising = new GameObject("Advertising");
		// Unity calls Awake on components of an inactive object only at SetActive(true), so every
		// field set below is in place by then.
		advertising.SetActive(false);
		// Uses the same id given to the stub web server above, so requests find that priority
		// answer.
		advertising.AddComponent<WebService>().ApplicationId = APPLICATION_ID;
		advertising.AddComponent<Advertising>();
		AdvertisingAdMobile adMobile = advertising.AddComponent<AdvertisingAdMobile>();
		adMobile.actived = true;
		adMobile.enabledInterstitial = true;
		adMobile.enabledBanner = true;
		adMobile.positionBanner = BannerPosition.Bottom;
		adMobile.disabledOverlapBanner = true;
		AdvertisingAppLovin appLovin = advertising.AddComponent<AdvertisingAppLovin>();
		appLovin.actived = true;
		appLovin.enabledInterstitial = true;
		appLovin.enabledVideo = true;
		advertising.AddComponent<AdvertisingAdColony>().actived = true;
		// Added with its fields left at their defaults, so actived stays false.
		advertising.AddComponent<AdvertisingAudienceNetwork>();
		AdvertisingOfferwall offerwall = advertising.AddComponent<AdvertisingOfferwall>();
		offerwall.actived = true;
		offerwall.enabledInterstitial = true;
		advertising.AddComponent<AdvertisingAppsFlyer>();
		advertising.AddComponent<AdvertisingAppNext>();
		advertising.SetActive(true);

		GameObject scene = new GameObject(showBanner ? "ShowBanner" : "Test");
		Test test = showBanner ? null : scene.AddComponent<Test>();
		if (showBanner)
			scene.AddComponent<ShowBanner>();

		// Only public instance methods that Test itself declares become commands, matched by exact
		// name.
		string[] buttons = typeof(Test).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(m => m.Name).ToArray();
		// Runs the first frames before any input, so the scene starts on its own.
		Engine.Update(SECONDS);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			Console.WriteLine("> " + line);
			// Substring(8) is the text after "network "; for example "network wifi" gives "wifi".
			// Any other word falls through to the help text.
			if (line.StartsWith("network ") && new[] { "off", "wifi", "mobile" }.Contains(line.Substring(8)))
				com.plugin.Utility.Connectivity.SetNetwork(line.Substring(8));
			else if (test != null && buttons.Contains(line))
				typeof(Test).GetMethod(line).Invoke(test, null);
			else
				Console.WriteLine("Commands: network off|wifi|mobile" + (test != null ? ", " + string.Join(", ", buttons) : ""));
			// Every command is followed by frames, so callbacks queued for a later frame get to
			// run.
			Engine.Update(SECONDS);
		}
		if (quit)
			Console.WriteLine("Application.Quit: the player ends.");
	}
}
