/*
 * Rates a mission result from 1 to 3 badges, using per-mission casualty thresholds that Awake
 * loads. Each LUT row holds two inclusive limits: casualties up to the first earn 3 badges,
 * casualties up to the second earn 2, and anything above earns 1. Only rows 0 to 47 are filled, so
 * iMission must lie in that range and Awake must have run first.
 */
using UnityEngine;

public class BadgeCalculator : MonoBehaviour {
	
	/// <summary>
	/// Jagged table indexed by mission; each row is {limit for 3 badges, limit for 2 badges}.
	/// </summary>
	public int[][] LUT;

	public void Awake()
	{
		// mission casualty for badges 3 2
		// 3 badges
		// 2 badges
		// 1 badges

		// iMission, casualty
		LUT = new int[99][];
		
		LUT[0] = new int[2] {9, 99};
		
		LUT[1] = new int[2] {0, 2};
		LUT[2] = new int[2] {0, 2};
		LUT[3] = new int[2] {0, 2};
		LUT[4] = new int[2] {0, 2};
		LUT[5] = new int[2] {0, 2};
		LUT[6] = new int[2] {0, 2};
		LUT[7] = new int[2] {0, 2};
		LUT[8] = new int[2] {0, 2};
		LUT[9] = new int[2] {0, 2};
		LUT[10] = new int[2] {0, 2};
		LUT[11] = new int[2] {0, 2};
		LUT[12] = new int[2] {0, 2};
		
		LUT[13] = new int[2] {0, 3};
		LUT[14] = new int[2] {0, 3};
		LUT[15] = new int[2] {0, 3};
		LUT[16] = new int[2] {0, 3};
		LUT[17] = new int[2] {0, 3};
		LUT[18] = new int[2] {0, 3};
		LUT[19] = new int[2] {0, 3};
		
		LUT[20] = new int[2] {0, 4};
		LUT[21] = new int[2] {0, 4};
		LUT[22] = new int[2] {0, 4};
		LUT[23] = new int[2] {1, 4};
		LUT[24] = new int[2] {1, 4};
		LUT[25] = new int[2] {0, 5};
		LUT[26] = new int[2] {0, 5};
		LUT[27] = new int[2] {0, 5};
		LUT[28] = new int[2] {0, 5};
		LUT[29] = new int[2] {0, 5};
		LUT[30] = new int[2] {0, 4};
		LUT[31] = new int[2] {0, 4};
		LUT[32] = new int[2] {0, 4};
		LUT[33] = new int[2] {1, 4};
		LUT[34] = new int[2] {1, 4};
		LUT[35] = new int[2] {0, 5};
		LUT[36] = new int[2] {0, 5};
		LUT[37] = new int[2] {0, 5};
		LUT[38] = new int[2] {0, 5};
		LUT[39] = new int[2] {0, 5};

		LUT[40] = new int[2] {0, 6};
		LUT[41] = new int[2] {0, 6};
		LUT[42] = new int[2] {0, 6};
		LUT[43] = new int[2] {1, 6};
		LUT[44] = new int[2] {1, 6};
		LUT[45] = new int[2] {0, 6};
		LUT[46] = new int[2] {1, 6};
		LUT[47] = new int[2] {1, 6};
	}

	private void Start()
	{
		
	}
	
	private void Update()
	{

	}
	
	public int CalculateNumBadge(int iMission, int casualty)
	{
		// Example with LUT[23] = {1, 4}: 0 or 1 casualties give 3, 2 to 4 give 2, and 5 or more
		// give 1. A row whose first limit is 0 gives 3 badges only for zero casualties.
		if(casualty <= LUT[iMission][0])		// threshold to get 3 badges
			return 3;
		else if(casualty <= LUT[iMission][1])
			return 2;
		else
			return 1;
	}
}
