// Test helper: starts the player's own scenes with memory-only PlayerPrefs and a seeded Random,
// and plays them with the player's commands, as a person would.
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Game
	{
		public readonly StringWriter output = new StringWriter();
		readonly Commands commands;

		public Game(string scene = "MainMenu", int seed = 1)
		{
			Host.Reset();
			PlayerPrefs.UseFile(null);
			Random.InitState(seed);
			Commands.RegisterScenes();
			commands = new Commands(output);
			Host.LoadScene(scene);
			Host.Frame();
		}

		public Game Do(params string[] lines)
		{
			foreach (string line in lines)
				commands.Execute(line);
			return this;
		}

		public static ManagerGeneral General { get { return GameObject.Find("ManagerGeneral").GetComponent<ManagerGeneral>(); } }
		public static ManagerGameplay Gameplay { get { return General.mGameplay; } }
		public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

		// a person who taps every reload icon and every gold coin while time passes
		public Game Fight(float seconds)
		{
			for (float t = 0; t < seconds; t += 0.5f)
			{
				Host.Run(0.5f);
				foreach (Transform soldier in Gameplay.soldierLists.SelectMany(l => l).ToList())
					if (soldier != null && soldier.GetComponent<Soldier>().isWaitingToReload)
						commands.Tap(soldier.GetComponent<Soldier>().reloadIcon.position.x, soldier.GetComponent<Soldier>().reloadIcon.position.y);
				foreach (Transform gold in Gameplay.goldList.ToList())
					if (gold != null && !gold.GetComponent<GoldCoin>().isPickedUp)
						commands.Tap(gold.position.x, gold.position.y);
				if (General.panelTutorial.isInTutorial && General.panelTutorial.step == PanelTutorial.Step.CustomizedMessage)
					Do("click PanelTutorial OnClick");
				if (Gameplay.stage == ManagerGameplay.Stage.Finishing)
					break;
			}
			return this;
		}

		// a new game through the main menu, the intro tutorial read up to the first deploy
		public static Game NewGame(int seed = 1)
		{
			return new Game("MainMenu", seed).Do("click ManagerMain OnClickNew", "wait 6",
				"click PanelTutorial OnClick", "click PanelTutorial OnClick", "click PanelTutorial OnClick");
		}

		public string Show()
		{
			return Commands.Show();
		}
	}
}
