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
	/// <summary>
	/// Tests run one at a time because Host, PlayerPrefs and Random are shared static state that
	/// every Game resets.
	/// </summary>
	public class Game
	{
		readonly Commands commands;

		public Game(string scene = "MainMenu", int seed = 1)
		{
			// Host is reset first so nothing left over from an earlier test is still running when
			// the next scene loads.
			Host.Reset();
			PlayerPrefs.UseFile(null);
			Random.InitState(seed);
			// Scenes are registered before the Commands are built, and the first Load comes last.
			Commands.RegisterScenes();
			commands = new Commands(new StringWriter());
			Load(scene);
		}

		// a scene loaded as at the player's start, from the saved PlayerPrefs
		public Game Load(string scene)
		{
			Host.LoadScene(scene);
			// One frame is run so the scene's start code has set up its objects before a test
			// looks at them.
			Host.Frame();
			return this;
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

		// a person who taps every reload icon and every gold coin, and the rush message, until done
		public Game FightUntil(System.Func<bool> done, float seconds = 150)
		{
			// The game is checked before each half-second step, so a condition that is already
			// true runs nothing. The default of 150 seconds allows up to 300 steps.
			for (float t = 0; t < seconds && !done(); t += 0.5f)
			{
				Host.Run(0.5f);
				Reload();
				Collect();
				if (General.panelTutorial.isInTutorial && General.panelTutorial.step == PanelTutorial.Step.CustomizedMessage)
					Do("click PanelTutorial OnClick");
			}
			return this;
		}

		public Game Fight(float seconds)
		{
			return FightUntil(() => Gameplay.stage == ManagerGameplay.Stage.Finishing, seconds);
		}

		public Game Reload()
		{
			foreach (Soldier soldier in Soldiers())
				if (soldier.isWaitingToReload)
					commands.Tap(soldier.reloadIcon.position.x, soldier.reloadIcon.position.y);
			return this;
		}

		public Game Collect()
		{
			// The list is copied before tapping, because a tap can change goldList. Destroyed
			// coins can still sit in it as null entries.
			foreach (Transform gold in Gameplay.goldList.ToList())
				if (gold != null && !gold.GetComponent<GoldCoin>().isPickedUp)
					commands.Tap(gold.position.x, gold.position.y);
			return this;
		}

		public static System.Collections.Generic.List<Soldier> Soldiers()
		{
			// Destroyed soldiers can remain in the lists as null entries, so they are skipped.
			return Gameplay.soldierLists.SelectMany(l => l).Where(s => s != null).Select(s => s.GetComponent<Soldier>()).ToList();
		}

		public static System.Collections.Generic.List<Zombie> Zombies()
		{
			return Gameplay.zombieLists.SelectMany(l => l).Where(z => z != null).Select(z => z.GetComponent<Zombie>()).ToList();
		}

		// a new game through the main menu, the intro tutorial read up to the first deploy
		public static Game NewGame(int seed = 1)
		{
			return new Game("MainMenu", seed).Do("click ManagerMain OnClickNew", "wait 6",
				"click PanelTutorial OnClick", "click PanelTutorial OnClick", "click PanelTutorial OnClick");
		}

		// saved progress (missions won, badges, tutorials done) resumed from the main menu
		public static Game Resume(int missionsWon, int badges = 0, string tutorialLeft = "")
		{
			Game g = new Game("MainMenu");
			for (int i = 0; i < missionsWon; i++)
				PlayerPrefs.SetInt("mission" + i, 3);
			PlayerPrefs.SetInt("badge", badges);
			foreach (string t in new[] { "CompleteIntro", "CompleteLevelup", "CompleteRetreat", "CompleteSubM" })
				if (t != tutorialLeft)
					PlayerPrefs.SetString(t, "TRUE");
			return g.Do("click ManagerMain OnClickResume", "wait 3");
		}

		// the battle of mission N with the gunmen of these thumbs assembled into the empty slots from
		// slot 2 on (slot 1 keeps his Rifleman)
		public static Game Battle(int mission, params int[] gunmen)
		{
			Game g = Resume(mission);
			// Mission 0 runs straight from Resume, with no mission button and no assembling.
			if (mission == 0)
				return g;
			// Each PanelMission holds 24 missions. For example, mission 24 is on PanelMission2.
			g.Do("click PanelMission" + (mission / 24 + 1) + " OnClickButtonMission " + mission, "wait 4",
				"click ButtonAssemble OnClick", "click PanelDeploy OnClick 1", "click PanelSoldierThumb OnClick 0");
			for (int i = 0; i < gunmen.Length; i++)
				g.Do("click PanelDeploy OnClick " + (i + 2), "click PanelSoldierThumb OnClick " + gunmen[i]);
			return g.Do("click ManagerLevelup OnClickStartNext", "wait 3");
		}

		// the texts of the active objects
		public static System.Collections.Generic.List<string> Texts()
		{
			return Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<UnityEngine.UI.Text>() != null).Select(o => o.GetComponent<UnityEngine.UI.Text>().text).ToList();
		}
	}
}
