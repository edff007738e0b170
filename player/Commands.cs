// The player plays the Unity host's part: a person's clicks, taps, keys and waits, one command a
// line, and `show`, what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

namespace Player
{
	/// <summary>
	/// Turns one text line into one simulated input or query. It writes replies to the given writer
	/// and returns whether the game should keep running, so the caller can stop reading lines.
	/// </summary>
	public class Commands
	{
		/// <summary>
		/// Printed at startup and after every unknown or malformed command, so the person always
		/// sees the accepted forms.
		/// </summary>
		public const string Help = "commands: click OBJECT METHOD [INT] | tap X Y | key escape | wait SECONDS | show | quit";

		/// <summary>
		/// Every reply goes here. Show returns its snapshot as a string, so Main can print it
		/// before any Commands object exists.
		/// </summary>
		readonly TextWriter output;

		public Commands(TextWriter output)
		{
			this.output = output;
		}

		// the scenes the game loads, ManagerGeneral's Awake after the other objects' (script execution order)
		public static void RegisterScenes()
		{
			Host.RegisterScene("MainMenu", MainMenuScene.Build);
			Host.RegisterScene("Gameplay", GameplayScene.Build);
			// ManagerGeneral gets a higher execution order than the scripts left at the default,
			// so its Awake runs once their fields are set up.
			Host.SetExecutionOrder(typeof(ManagerGeneral), 100);
		}

		// runs one command; false once the game has quit
		public bool Execute(string line)
		{
			// Empty entries are dropped, so "click  A  B" with extra spaces or tabs still gives
			// three words.
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are ignored and keep the loop running.
			if (w.Length == 0 || w[0].StartsWith("#"))
				return true;
			try
			{
				switch (w[0])
				{
				case "click":
					// The optional fourth word becomes a boxed int, and null means no argument. A
					// missing second or third word throws IndexOutOfRangeException, which the
					// catch below reports. The frame afterwards lets the click's effects take
					// place before the next command.
					Click(w[1], w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
					Host.Frame();
					break;
				case "tap":
					// Coordinates are world units. Tap runs its own frame, so none is added here.
					Tap(Number(w[1]), Number(w[2]));
					break;
				case "key":
					// Escape is the only supported key. Any other key throws FormatException and
					// is reported as a bad command.
					if (w[1] != "escape")
						throw new FormatException();
					Input.SimulateKeyDown(KeyCode.Escape);
					Host.Frame();
					break;
				case "wait":
					// Advances the host by the given number of seconds, so timers, animations and
					// zombies move.
					Host.Run(Number(w[1]));
					break;
				case "show":
					output.Write(Show());
					break;
				case "quit":
					// Returns false at once, without consulting the host.
					return false;
				default:
					output.WriteLine("unknown command '" + w[0] + "'; " + Help);
					break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
			{
				// Only these three exception types come from malformed input: missing words,
				// unparsable numbers or an unsupported key, and an int too large such as "click A
				// B 99999999999". Any other exception passes through to the caller.
				output.WriteLine("bad command '" + line.Trim() + "'; " + Help);
			}
			// A click on a quit button can end the game, and the next read loop then stops,
			// because this reports the host's quit flag rather than true.
			return !Host.IsQuitRequested;
		}

		static float Number(string s)
		{
			// With the invariant culture, "0.5" parses the same on every machine, while "0,5"
			// throws FormatException.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		// a UI button's onClick: the method of the named active object
		void Click(string objectName, string methodName, object argument)
		{
			// GameObject.Find returns only active objects, so a hidden panel's buttons cannot be
			// clicked.
			GameObject go = GameObject.Find(objectName);
			if (go == null)
			{
				output.WriteLine("no active object '" + objectName + "'");
				return;
			}
			object[] args = argument == null ? new object[0] : new[] { argument };
			OnClickTarget onClick = go.GetComponent<OnClickTarget>();
			// Behaviours on the clicked object are searched first. Then, if it has an
			// OnClickTarget, the target object's behaviours are searched, the way a pause button
			// forwards to PanelTop.
			foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>().Concat(onClick != null ? onClick.target.gameObject.GetComponents<MonoBehaviour>() : new MonoBehaviour[0]))
			{
				// GetMethods with no flags returns public methods only. A match needs the same
				// name and parameter count, and with one argument the parameter must be int. The
				// first match wins.
				MethodInfo method = behaviour.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length
					&& (args.Length == 0 || m.GetParameters()[0].ParameterType == typeof(int)));
				if (method == null)
					continue;
				try
				{
					// Static methods are invoked with no instance.
					method.Invoke(method.IsStatic ? null : behaviour, args);
				}
				catch (TargetInvocationException e)
				{
					// Reflection wraps exceptions thrown inside the called method, so the inner
					// message is printed and the player keeps running.
					output.WriteLine("error in " + objectName + "." + methodName + ": " + e.InnerException.Message);
				}
				// Only the first matching method is called, even if another behaviour also has
				// one.
				return;
			}
			// Reports the signature that was looked for, for example "'ButtonQuit' has no method
			// Foo(int)".
			output.WriteLine("'" + objectName + "' has no method " + methodName + (args.Length == 0 ? "()" : "(int)"));
		}

		// a press at a world point
		public void Tap(float x, float y)
		{
			// The main camera turns the world point into a screen point, because mouse input is
			// simulated in screen space.
			Input.SimulateMouseDown(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
			Host.Frame();
		}

		static bool OnScreen(Transform t)
		{
			// Treats a box of ±9.5 by ±5.5 world units around the origin as the visible screen.
			// For example, the pause menu's quit button at y 11 counts as off screen until it
			// moves below 5.5.
			return Mathf.Abs(t.position.x) < 9.5f && Mathf.Abs(t.position.y) < 5.5f;
		}

		static string Num(float f)
		{
			// Keeps at most one decimal place, so 3 prints "3" and 1.26 prints "1.3".
			return f.ToString("0.#", CultureInfo.InvariantCulture);
		}

		// what the screen shows
		public static string Show()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("scene " + Host.SceneName + ", time " + Num(Time.time) + " s");
			// Only the Gameplay scene builds ManagerGeneral. In the MainMenu scene, the music
			// volume and the music button's sprite name are shown instead, and that sprite name
			// tells which art the button currently uses.
			GameObject general = GameObject.Find("ManagerGeneral");
			if (general != null)
				ShowGeneral(s, general.GetComponent<ManagerGeneral>());
			else
				s.AppendLine("music volume " + Num(AudioListener.volume) + ", music button " + GameObject.Find("ButtonMusic").GetComponent<Image>().sprite.name);

			// Lists every host object that is active in the hierarchy and inside the screen box.
			foreach (GameObject go in Host.Objects)
			{
				if (!go.activeInHierarchy || !OnScreen(go.transform))
					continue;
				Text text = go.GetComponent<Text>();
				// Text that is disabled, empty or nearly transparent (alpha 0.05 or less) counts
				// as not shown. Newlines become " / " so each text stays on one line.
				if (text != null && text.enabled && text.text != "" && text.color.a > 0.05f)
					s.AppendLine("text " + go.name + ": \"" + text.text.Replace("\n", " / ") + "\"");
				// Panels are recognised by a "Panel" name prefix, by the name GunmanWiki or by a
				// PanelRate component.
				if (go.name.StartsWith("Panel") || go.name == "GunmanWiki" || go.GetComponent<PanelRate>() != null)
					s.AppendLine("panel " + go.name);
			}
			return s.ToString();
		}

		static void ShowGeneral(StringBuilder s, ManagerGeneral mGeneral)
		{
			ManagerGameplay mGameplay = mGeneral.mGameplay;
			// The mission is shown one-based next to the raw index, so iMission 0 prints "mission
			// 1 (iMission 0)".
			s.Append("state " + mGeneral.state + ", mission " + (mGeneral.iMission + 1) + " (iMission " + mGeneral.iMission + "), coins " + mGeneral.numCoin + ", badges " + mGeneral.numBadge);
			if (mGeneral.state == ManagerGeneral.State.Gameplay)
				s.Append(", stage " + mGameplay.stage + (mGameplay.isPaused ? ", paused" : ""));
			s.AppendLine();
			if (mGeneral.panelTutorial.isInTutorial)
				s.AppendLine("tutorial " + mGeneral.panelTutorial.step);

			// In the Mission state, each mission page inside the screen box is listed, and the
			// method returns before the slots. A page at x 12 is skipped.
			if (mGeneral.state == ManagerGeneral.State.Mission)
			{
				foreach (Transform panel in mGeneral.mMission.panelList)
				{
					if (!OnScreen(panel))
						continue;
					s.Append("missions:");
					foreach (Transform b in panel.GetComponent<PanelMission>().buttonList)
					{
						ButtonMission button = b.GetComponent<ButtonMission>();
						// Each button shows its number text, then "open", "open*N" with N badges
						// earned, or "locked". For example: "7 open*2,".
						s.Append(" " + button.text.GetComponent<Text>().text + (button.status == ButtonMission.Status.Open ? (button.numBadge > 0 ? " open*" + button.numBadge : " open") : " locked") + ",");
					}
					s.AppendLine();
				}
				return;
			}

			// Slots are listed in every state except Mission.
			s.Append("slots:");
			foreach (Transform t in mGeneral.panelDeploy.buttonList)
			{
				ButtonDeploy slot = t.GetComponent<ButtonDeploy>();
				s.Append(" " + slot.buttonIndex + " " + slot.state + (slot.state == ButtonDeploy.State.Deployed ? " " + slot.soldierDeployed.name : "")
					+ (slot.state == ButtonDeploy.State.Locked ? " (" + slot.costToUnlock + " badges)" : "")
					+ (slot.isCoolingDown ? " cooling" : "") + (slot.isHighlightedInGame ? " selected" : "") + ",");
			}
			s.AppendLine();

			// Level-up shows only active soldier thumbs with their list index, then the skills of
			// the selected soldier numbered from 1. The method returns before lanes and gold.
			if (mGeneral.state == ManagerGeneral.State.Levelup)
			{
				s.Append("gunmen:");
				for (int i = 0; i < mGeneral.mLevelup.panelSoldierThumb.thumbList.Count; i++)
				{
					ButtonSoldierThumb thumb = mGeneral.mLevelup.panelSoldierThumb.thumbList[i];
					if (thumb.gameObject.activeSelf)
						s.Append(" " + i + " " + thumb.soldier.name + ",");
				}
				s.AppendLine();
				PanelSkillThumb skills = mGeneral.mLevelup.panelSkillThumb;
				if (skills.soldier != null)
				{
					s.Append("skills of " + skills.soldier.name + ":");
					for (int i = 0; i < skills.soldier.skillList.Count; i++)
					{
						Skill skill = skills.soldier.skillList[i].GetComponent<Skill>();
						s.Append(" " + (i + 1) + " " + skill.name + " level " + skill.lvl + " cost " + skill.cost + ",");
					}
					s.AppendLine();
				}
				return;
			}

			s.Append("spots lit:");
			// Only rows below rowEnabled are scanned, and hidden spots are left out.
			for (int row = 0; row < mGameplay.panelSpot.rowEnabled; row++)
				for (int col = 0; col < mGameplay.panelSpot.colMax; col++)
				{
					Spot spot = mGameplay.panelSpot.spotArray[row, col].GetComponent<Spot>();
					if (spot.state != Spot.State.Hidden)
						s.Append(" " + spot.name + " (" + Num(spot.transform.position.x) + "," + Num(spot.transform.position.y) + ") " + spot.state + ",");
				}
			s.AppendLine();
			for (int row = 0; row < mGameplay.panelSpot.rowEnabled; row++)
			{
				foreach (Transform t in mGameplay.soldierLists[row])
				{
					Soldier soldier = t.GetComponent<Soldier>();
					// The reload icon's position is given in world units, the same units a tap
					// command takes.
					s.AppendLine("gunman " + soldier.nameDisplay + " lane " + row + " " + soldier.state + " x " + Num(t.position.x) + " HP " + Num(soldier.paraHP)
						+ " bullets " + soldier.numBulletLeft + (soldier.isWaitingToReload ? ", reload icon at (" + Num(soldier.reloadIcon.position.x) + "," + Num(soldier.reloadIcon.position.y) + ")" : ""));
				}
				foreach (Transform t in mGameplay.zombieLists[row])
				{
					Zombie zombie = t.GetComponent<Zombie>();
					s.AppendLine("zombie " + zombie.GetType().Name + " lane " + row + " " + zombie.state + " x " + Num(t.position.x) + " y " + Num(t.position.y) + " HP " + Num(zombie.paraHP));
				}
			}
			foreach (Transform gold in mGameplay.goldList)
			{
				// Null entries and coins already picked up are skipped.
				if (gold != null && !gold.GetComponent<GoldCoin>().isPickedUp)
					s.AppendLine("gold " + gold.GetComponent<GoldCoin>().amount + " at (" + Num(gold.position.x) + "," + Num(gold.position.y) + ")");
			}
		}
	}
}
