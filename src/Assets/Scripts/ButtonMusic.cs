using UnityEngine;

// the pause menu's buttons slide in and away as PanelRate does
public class ButtonMusic : PanelRate
{
	public Transform button;		// the Image showing the volume
}
