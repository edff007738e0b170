// The player: plays the Unity host's part for this game and nothing more. It builds the scenes,
// runs the frames and takes a person's commands on standard input, one a line.
using System;
using UnityEngine;

namespace Player
{
	static class Program
	{
		static void Main()
		{
			PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("ZOMBIE_GUNMAN_PREFS") ?? "zombie-gunman.prefs");
			WP8CallBack.OnOpenUrlRate += url => Console.WriteLine("platform: open the rate page" + (url == "" ? "" : " " + url));
			WP8CallBack.OnQueryPrice += id => Console.WriteLine("platform: price query for " + id);
			WP8CallBack.OnPurchase += id => Console.WriteLine("platform: purchase request for " + id);

			Commands.RegisterScenes();
			Host.LoadScene("MainMenu");
			Host.Frame();
			Commands commands = new Commands(Console.Out);
			Console.WriteLine("Zombie Gunman. " + Commands.Help);
			Console.Write(Commands.Show());

			string line;
			while ((line = Console.ReadLine()) != null && commands.Execute(line))
			{
			}
		}
	}
}
