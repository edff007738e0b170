// The player plays the Unity host's part: the MainMenu scene as the editor scene holds it.
// Art and sounds are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
	/// <summary>
	/// Built when the host loads "MainMenu". This scene has no ManagerGeneral, so Show reports
	/// music state instead.
	/// </summary>
	static class MainMenuScene
	{
		public static void Build()
		{
			Make<Camera>("Main Camera", null).transform.position = new Vector3(0, 0, -10);
			Img("Title", null, 0, 3f);
			Label("TextTitle", null, 0, 3f, "Zombie Gunman");
			UI<LightMainMenu>("Light1", null, -4f, 4f);
			UI<LightMainMenu>("Light2", null, 4f, 4f);

			ManagerMain main = Make<ManagerMain>("ManagerMain", null);
			main.buttonMusic = Img("ButtonMusic", null, 7f, -4f).transform;
			main.musicOff = Art("MusicOff");
			main.music1 = Art("Music1");
			main.music2 = Art("Music2");
			main.musicVolume = 1f;
			// Both doors start hidden here.
			main.doorParentLeft = Hidden(Door("DoorLeft", -4.5f).gameObject).transform;
			main.doorParentRight = Hidden(Door("DoorRight", 4.5f).gameObject).transform;

			// the gunmen are prefabs here: the wiki shows a copy of each
			Units.MakePrefabs();
			// Each soldier is then registered as a prefab, and a wiki panel keeps a reference to
			// it.
			List<Transform> soldiers = Units.Soldiers();
			GunmanWiki wiki = Make<GunmanWiki>("GunmanWiki", null);
			wiki.mask = Make<ScrollRect>("Mask", wiki.transform).transform;
			for (int i = 0; i < soldiers.Count; i++)
			{
				Host.MakePrefab(soldiers[i].gameObject);
				// Panels are spaced 2 apart from x -7, so the eighth is at x 7, all inside the
				// ScrollRect mask.
				GunmanPanelWiki panel = Make<GunmanPanelWiki>("GunmanPanel" + soldiers[i].name, wiki.mask, i * 2f - 7f, 0);
				panel.tempSoldier = soldiers[i];
				panel.textDes = Label("TextDes", panel.transform, 1f, 1f).transform;
				panel.textPara = Label("TextPara", panel.transform, 1f, 0).transform;
				panel.textSpecial = Label("TextSpecial", panel.transform, 1f, -1f).transform;
				panel.black = Img("Black", panel.transform).transform;
				wiki.gunmanPanelList.Add(panel.transform);
			}
			// The wiki starts hidden and is reachable through ManagerMain's field.
			main.gunmanWiki = Hidden(wiki.gameObject).transform;
		}
	}
}
