/*
 * Drives the main menu. It restores the saved listener volume, cycles the volume through three
 * levels with the music button, opens the gunman wiki and starts the game. Resume and New both
 * close the doors and load the Gameplay scene two seconds later; New first erases every
 * PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ManagerMain : MonoBehaviour
{
    // Zombie wiki
    public Transform gunmanWiki;
    // music
    public Transform buttonMusic;
    public Sprite musicOff;
    public Sprite music1;
    public Sprite music2;

    public float musicVolume;

    //Major scene changer
    public Transform doorParentLeft;
    public Transform doorParentRight;
    
    // Use this for initialization
    
    void Start()
    {
        musicVolume = PlayerPrefs.GetFloat("music volume", 1f);
        AudioListener.volume = musicVolume;
        
        // The only volumes this class writes are the literals 1, 0.3 and 0, and each one maps to
        // an icon. Any other stored value shows the off icon.
        if (musicVolume == 1f)
        {
            buttonMusic.GetComponent<Image>().sprite = music2;
        }

        else if (musicVolume == 0.3f)
        {
            buttonMusic.GetComponent<Image>().sprite = music1;
        }

        else
        {
            buttonMusic.GetComponent<Image>().sprite = musicOff;
        }

    }
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape quits the application from the menu.
            Application.Quit();
        }

    }

    public void LoadScene()
    {
        Application.LoadLevel("Gameplay");
    }
	
    public void OnClickResume()
    {
        Invoke("LoadScene", 2f);
        this.OnCloseDoor();
    }
    
    public void OnClickNew()
    {
        // Deleting all keys also clears badges, mission records and volume. ManagerGeneral then
        // finds no mission0 value and starts in gameplay.
        PlayerPrefs.DeleteAll();
        Invoke("LoadScene", 2f);
        this.OnCloseDoor();
    }
    
    public void OnClickGunmanWiki()
    {
        gunmanWiki.gameObject.SetActive(true);

        // The scroll view is placed near its start and given a horizontal velocity, so it visibly
        // scrolls when it opens.
        gunmanWiki.GetComponent<GunmanWiki>().mask.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0.1f;
        gunmanWiki.GetComponent<GunmanWiki>().mask.GetComponent<ScrollRect>().velocity = new Vector2(1501f, 0f);
    }
    
    public void OnClickZombieWiki()
    {
    }
    
    public void OnClickRate()
    {
        WP8CallBack.FireOpenUrlRate(String.Empty);
    }
    
    public void OnClickMusic()
    {
        // Clicks cycle the volume from 1 to 0 to 0.3 and back to 1, updating the icon each time.
        if (musicVolume == 1f)
        {
            ChangeVolume(0f);
            buttonMusic.GetComponent<Image>().sprite = musicOff;
        }

        else if (musicVolume == 0.3f)
        {
            ChangeVolume(1f);
            buttonMusic.GetComponent<Image>().sprite = music2;
        }

        else
        {
            ChangeVolume(0.3f);
            buttonMusic.GetComponent<Image>().sprite = music1;
        }
    }
    
    public void ChangeVolume(float newLevel)
    {
        AudioListener.volume = newLevel;
        this.musicVolume = newLevel;
        PlayerPrefs.SetFloat("music volume", newLevel);
        
    }

    public void OnCloseDoor()
    {
        doorParentLeft.gameObject.SetActive(true);
        doorParentRight.gameObject.SetActive(true);
        doorParentLeft.GetComponent<Animation>()["anim_Door"].speed = 1f;
        doorParentLeft.GetComponent<Animation>().Play();

        doorParentRight.GetComponent<Animation>()["anim_Door"].speed = 1f;
        doorParentRight.GetComponent<Animation>().Play();

    }
    
    public void OnOpenDoor()
    {
        doorParentLeft.GetComponent<Animation>()["anim_Door"].speed = -1f;
        doorParentLeft.GetComponent<Animation>().Play();

        doorParentRight.GetComponent<Animation>()["anim_Door"].speed = -1f;
        doorParentRight.GetComponent<Animation>().Play();

    }
}
