/*
 * Plain data for a mission button: its status, badge count, and the button, text and badge
 * transforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class ButtonMission : MonoBehaviour
	{
		public enum Status
		{
			UnReleased,
			Locked,
			Open,
		}

		public Status status;
		public int numBadge;
		public Transform button;
		public Transform text;
		public List<Transform> badgeList;
	}
}
