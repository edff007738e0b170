/*
 * A short-lived debris sprite. On wake it gets a random size, launch speed, spin, fade time and
 * gray tint. It then falls under constant downward acceleration until it drops below groundY,
 * where it fades to transparent and destroys itself.
 */
using UnityEngine;

public class Mud : AnimatedObject
{
    public float speedX;
    public float speedY;
    public float accY;
    
    public float groundY;

    public float speedR;

    public float fadeLength;

    public override void Awake()
    {
        base.Awake();
        accY = -4;

        transform.localScale = new Vector3(Random.Range(1f, 2f), Random.Range(1f, 2f), 1);
        this.speedY = Random.Range(2f, 4f);
        this.speedX = Random.Range(-1f, 1f);
        this.speedR = Random.Range(-400f, 400f);
        this.fadeLength = Random.Range(0.6f, 1.2f);
        float gray = Random.Range(0.3f, 1f);
        this.GetComponent<SpriteRenderer>().color = new Color(gray, gray, gray, 1f);
        groundY = -9f;
    }

    public override void Start()
    {
        base.Start();
    }
	
    public override void Update()
    {
        base.Update();

        // Once below ground, the fade and the delayed destroy are started a single time, guarded
        // by isColorChanging.
        if (transform.position.y < groundY)
        {
            if (!this.isColorChanging)
            {
                StartColorChange(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), fadeLength);
                Invoke("OnDestroy", this.fadeLength);
            }
        }
        else
        {
            // A simple per-frame step: with speedY 3 and accY -4, the sprite peaks after 0.75
            // seconds.
            speedY += accY * Time.deltaTime;
            transform.position += new Vector3(speedX * Time.deltaTime, speedY * Time.deltaTime, 0f);
            transform.eulerAngles += new Vector3(0f, 0f, speedR * Time.deltaTime);
        }

        if (this.isColorChanging)
        {
            // The base class computes currentColor, and this line applies it to the renderer on
            // each frame of the fade.
            this.GetComponent<SpriteRenderer>().color = this.currentColor;
        }
    }

    public void OnDestroy()
    {
        Destroy(this.gameObject);
    }
}
