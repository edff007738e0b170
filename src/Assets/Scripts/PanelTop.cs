/*
 * Handles the top bar: coin and badge counters read from ManagerGeneral, a gear button that slides
 * the quit, music and rate buttons in or out, music volume cycling, and shortcuts to rating,
 * quitting and purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelTop : MonoBehaviour 
{	
	private ManagerGeneral mGeneral;

	public Transform buttonGear;
	public Transform buttonQuit;
	public Transform buttonMusic;
	public Transform buttonRate;
	public Transform buttonTopPurchase;
	public Transform numCoin;
	public Transform numBadge;
	public Transform indicator;
	public Transform popupText;
	public Transform black;
	public List<Transform> buttonList;

	public Sprite musicOff;
	public Sprite music1;
	public Sprite music2;	

	public bool isPausedFromGearButton;

	public AudioSource audioButton;

	public void Awake()
	{
		GameObject tGeneral= GameObject.Find ("ManagerGeneral");
		this.mGeneral = tGeneral.GetComponent<ManagerGeneral> ();			
	}

	// Use this for initialization
	public void Start () 
	{
	}
	
	// Update is called once per frame
	public void Update () 
	{	
	}

	public void UpdateNumCoin()
	{
		this.numCoin.GetComponent<Text>().text = this.mGeneral.numCoin.ToString ();
	}

	public void UpdateNumBadge()
	{
		this.numBadge.GetComponent<Text>().text = this.mGeneral.numBadge.ToString ();
	}

	public void OnClick_Gear()
	{
		audioButton.Play ();
		// Pausing follows the quit button alone. If that button is mid-slide, the click leaves the
		// pause state and black overlay unchanged while the other buttons still toggle.
		if(!this.buttonQuit.GetComponent<ButtonQuit>().isMoving)
		{	
			if(!this.buttonQuit.GetComponent<ButtonQuit>().isShowing)
			{	
				this.buttonQuit.GetComponent<ButtonQuit>().OnSlideIn();
				this.mGeneral.mGameplay.isPaused = true;
				this.isPausedFromGearButton = true;
				this.black.gameObject.SetActive(true);
			}
			else
			{
				this.buttonQuit.GetComponent<ButtonQuit>().OnSlideAway();		
				this.mGeneral.mGameplay.isPaused = false;
				this.isPausedFromGearButton = false;
				this.black.gameObject.SetActive(false);
			}
		}
		
		// The music and rate buttons each toggle on their own isShowing. A click while one is
		// still moving skips only that button.
		if(!this.buttonMusic.GetComponent<ButtonMusic>().isMoving)
		{
			if(!this.buttonMusic.GetComponent<ButtonMusic>().isShowing)
			{
				this.buttonMusic.GetComponent<ButtonMusic>().OnSlideIn();
			}
			else
			{
				this.buttonMusic.GetComponent<ButtonMusic>().OnSlideAway();		
			}
		}
		
		if(!this.buttonRate.GetComponent<ButtonRate>().isMoving)
		{
			if(!this.buttonRate.GetComponent<ButtonRate>().isShowing)
			{
				this.buttonRate.GetComponent<ButtonRate>().OnSlideIn();
			}
			else
			{
				this.buttonRate.GetComponent<ButtonRate>().OnSlideAway();		
			}
		}
	}

	public void OnClick_Rate()
	{
		audioButton.Play ();
		WP8CallBack.FireOpenUrlRate(string.Empty);
	}

	public void OnClick_Quit()
	{   
		this.audioButton.Play();
		// Loads the scene by its name, "MainMenu", which must be in the build.
		Application.LoadLevel("MainMenu");		
	}

	public void OnClick_Music ()
	{
		// Volume 1 goes to 0 with the off sprite, and 0.3 goes to 1 with music2. Any other level,
		// including 0, goes to 0.3 with music1.
		if(this.mGeneral.musicLevel == 1f)
		{
			this.mGeneral.ChangeVolume(0f);
			this.buttonMusic.GetComponent<ButtonMusic>().button.GetComponent<Image>().sprite = musicOff;
		}
		else if (this.mGeneral.musicLevel == 0.3f)
		{
			this.mGeneral.ChangeVolume(1f);
			this.buttonMusic.GetComponent<ButtonMusic>().button.GetComponent<Image>().sprite = music2;
		}
		else
		{
			this.mGeneral.ChangeVolume(0.3f);
			this.buttonMusic.GetComponent<ButtonMusic>().button.GetComponent<Image>().sprite = music1;
		}
	}

	public void OnClick_TopPurchase()
	{
		// Passes the purchase click to the deploy panel's IAP handler.
		this.mGeneral.panelDeploy.OnClickButtonIAP();
	}
}
