/*
 * Lays out a grid of Spot objects (4 rows by 8 columns) and switches their highlight state for
 * deploying or retreating. Awake fills spotArray from the four inspector lists and hides every
 * spot. OnInitialize later chooses how many rows are active, clears each spot's assignment and
 * shifts the panel up for more lanes. Enable lights the matching spots and sets a flag. Disable,
 * called directly or through DisableDelay, hides them all and clears both flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSpot : MonoBehaviour
{
	public ManagerGameplay mGameplay;
	public Vector3 pInitial;
	public float widthPerLane;
	public List<Transform> spotList1;	
	public List<Transform> spotList2;
	public List<Transform> spotList3;
	public List<Transform> spotList4;
	public Transform[,] spotArray;
	public int colMax;
	public int rowMax;
	public int rowEnabled;
	public bool isEnabledDeploy;
	public bool isEnabledRetreat;
	public int[] laneCounter;
	public AudioSource audioButton;

	public void Awake()
	{
		// Needs a scene object named exactly "ManagerGameplay" with that component, or this throws
		// on startup.
		GameObject tGameplay = GameObject.Find ("ManagerGameplay");
		this.mGameplay = tGameplay.GetComponent<ManagerGameplay> ();

		this.widthPerLane = 1f;

		// Base position that SetPosition offsets from, captured before any lane shift.
		this.pInitial = new Vector3(transform.position.x,transform.position.y,transform.position.z);

		// Indices 0 to 48 are filled below; the remaining entries stay zero.
		this.laneCounter = new int[99];		
		laneCounter[0]=1;
		laneCounter[1]=2;
		laneCounter[2]=2;
		laneCounter[3]=2;
		laneCounter[4]=2;
		laneCounter[5]=2;
		laneCounter[6]=2;
		laneCounter[7]=2;
		laneCounter[8]=3;
		laneCounter[9]=3;
		laneCounter[10]=3;
		laneCounter[11]=3;
		laneCounter[12]=3;
		laneCounter[13]=3;
		laneCounter[14]=3;
		laneCounter[15]=3;
		laneCounter[16]=4;
		laneCounter[17]=4;
		laneCounter[18]=4;
		laneCounter[19]=4;
		laneCounter[20]=4;
		laneCounter[21]=4;
		laneCounter[22]=4;
		laneCounter[23]=4;
		laneCounter[24]=1;
		laneCounter[25]=2;
		laneCounter[26]=2;
		laneCounter[27]=3;
		laneCounter[28]=3;
		laneCounter[29]=3;
		laneCounter[30]=3;
		laneCounter[31]=3;
		laneCounter[32]=3;
		laneCounter[33]=3;
		laneCounter[34]=3;
		laneCounter[35]=3;
		laneCounter[36]=4;
		laneCounter[37]=4;
		laneCounter[38]=4;
		laneCounter[39]=4;
		laneCounter[40]=4;
		laneCounter[41]=3;
		laneCounter[42]=4;
		laneCounter[43]=4;
		laneCounter[44]=4;
		laneCounter[45]=4;
		laneCounter[46]=4;
		laneCounter[47]=4;
		laneCounter[48]=4;

		this.colMax = 8;
		this.rowMax = 4;
		
		// Since rowEnabled equals rowMax here, all four `rowEnabled > n` checks below pass and
		// every row is filled. Each spotList must therefore hold at least colMax (8) entries.
		this.rowEnabled = this.rowMax;

		// The first index is the row and the second is the column. The loops in this class rely on
		// that order.
		this.spotArray = new Transform[this.rowMax,this.colMax];
		for(int i = 0; i < this.colMax ; i++)
		{
			this.spotArray[0,i] = this.spotList1[i].transform;
			this.spotArray[0,i].GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
			this.spotArray[0,i].GetComponent<Spot>().rowNum = 0;
		}

		if(this.rowEnabled > 1)
		{
			for(int i = 0;i < this.colMax ; i++)
			{
				this.spotArray[1,i] = this.spotList2[i].transform;
				this.spotArray[1,i].GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
				this.spotArray[1,i].GetComponent<Spot>().rowNum = 1;
			}		
		}
		if(this.rowEnabled > 2)
		{
		for(int i = 0;i < this.colMax ; i++)
		{
			this.spotArray[2,i] = this.spotList3[i].transform;	
			this.spotArray[2,i].GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
			this.spotArray[2,i].GetComponent<Spot>().rowNum = 2;
		}
		}
		if(this.rowEnabled > 3)
		{
		for(int i = 0;i < this.colMax ; i++)
		{
			this.spotArray[3,i] = spotList4[i].transform;	
			this.spotArray[3,i].GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
			this.spotArray[3,i].GetComponent<Spot>().rowNum = 3;
		}
		}
	}

	// Use this for initialization
	public void Start ()
	{		
	}

	// Update is called once per frame
	public void Update ()
	{	
	}

	public void Enable(Spot.State state)
	{
		// Deploy lights only free spots (isAssigned false), so the player can pick an empty place.
		// Any state other than the two highlight states changes nothing and sets no flag.
		if(state == Spot.State.HighlightedDeploy)
		{
			for(int i = 0;i < this.colMax; i++)
			{
				for(int j = 0; j < this.rowEnabled; j++)
				{
					if(this.spotArray[j,i].GetComponent<Spot>().isAssigned == false)
					{
						this.spotArray[j,i].GetComponent<Spot>().OnChangeState(state);				
					}
				}					
			}		
			this.isEnabledDeploy = true;
		}
		else if (state == Spot.State.HighlightedRetreat)
		{
			// Retreat lights only spots that are assigned and still hold a soldier reference. This
			// skips assigned spots whose soldier is null.
			for(int i = 0;i < this.colMax; i++)
			{
				for(int j = 0; j < this.rowEnabled; j++)
				{
					if(this.spotArray[j,i].GetComponent<Spot>().isAssigned == true)
					{
						if(this.spotArray[j,i].GetComponent<Spot>().soldierAssigned != null)
						{
							this.spotArray[j,i].GetComponent<Spot>().OnChangeState(state);
						}
					}
				}
			}
			this.isEnabledRetreat = true;			
		}
	}

	// the retreat button: light the spots of deployed gunmen
	public void OnClickRetreat()
	{
		Enable(Spot.State.HighlightedRetreat);
	}

	/// <summary>
	/// Hides every spot in the enabled rows whatever its state, then clears both mode flags.
	/// </summary>
	public void Disable()
	{		
		for(int i = 0;i < this.colMax; i++)
		{
			for(int j = 0; j < this.rowEnabled; j++)
			{
				this.spotArray[j,i].GetComponent<Spot>().OnChangeState(Spot.State.Hidden);												
			}
		}			
			this.isEnabledDeploy = false;
			this.isEnabledRetreat = false;
	}

	public void DisableDelay(float delay)
	{		
		// Invoke finds the method by name, so renaming Disable would silently break the delayed
		// call.
		Invoke("Disable",delay);				
	}

	/// <summary>
	/// Rows from numRowEnabled up to rowMax are deactivated. numRowEnabled should stay within
	/// 0..rowMax, because Enable and Disable loop up to rowEnabled over spotArray's first
	/// dimension.
	/// </summary>
	public void OnInitialize(int numRowEnabled)
	{
		SetPosition (numRowEnabled);

		this.rowEnabled = numRowEnabled;
		for(int i = 0; i < this.colMax; i++)
		{
			// Loops over all rowMax rows, not just the enabled ones, so rows hidden now are also
			// reset and ready if a later call enables them.
			for(int j = 0; j < this.rowMax; j++)
			{
				this.spotArray[j,i].GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
				this.spotArray[j,i].GetComponent<Spot>().soldierAssigned = null;
				this.spotArray[j,i].GetComponent<Spot>().isAssigned = false;
				this.spotArray[j,i].GetComponent<Spot>().isOccupied = false;
				// Captures the current bottom height after SetPosition has moved the panel. The
				// stored value therefore matches this layout.
				this.spotArray[j,i].GetComponent<Spot>().yOriginal = this.spotArray[j,i].GetComponent<Spot>().spotBottom.position.y;

				if(j < numRowEnabled)
				{
					this.spotArray[j,i].gameObject.SetActive(true);
				}
				else
				{
					this.spotArray[j,i].gameObject.SetActive(false);
				}
			}
		}
		isEnabledDeploy = false;
		isEnabledRetreat = false;
	}

	public void SetPosition(int numOfLane)
	{
		// The offset is widthPerLane times each lane beyond two. For 4 lanes that is 1 × (4 − 2) =
		// 2 units above pInitial. With 2 or fewer lanes the transform is left where it is, not
		// returned to pInitial.
		if (numOfLane > 2) 
		{
			this.transform.position = this.pInitial + new Vector3(0f,this.widthPerLane*(numOfLane-2),0f);		
		}
	}

}
