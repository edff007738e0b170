/*
 * Moves a detached body part through a simple arc once StartFlying is called, and leaves blood
 * marks behind it. Each frame while flying, it adds velocity to position, pulls velocity down by
 * gravity, bounces off groundY and spins. After the part's life runs out, it fades out and
 * destroys itself. The fade uses the base class's colour change, which Update copies onto the
 * SpriteRenderer.
 */
using UnityEngine;

public class BodyPart : AnimatedObject {

    public Transform bloodTrail;

    public Vector2 velocity;
    public float speedR;
    public float groundY;

    public bool isFlying;
    /// <summary>
    /// When true and not flying, blood keeps spawning at a fixed offset from the part.
    /// </summary>
    public bool isNotFlyingButBloodTrail;   //这是说，不飞的时候有个血迹
    public float life;
    public float t0;

    public float tIntervalBloodTrail;
    public float t0BloodTrail;

    public override void Awake() {
        base.Awake();

        life = 2f;

        tIntervalBloodTrail = 0.2f;
    }

    public override void Start() {
        base.Start();
    }

    public override void Update() {
        base.Update();

        if (isFlying == true) {
            this.transform.position += new Vector3(velocity.x, velocity.y, 0f) * Time.deltaTime;
            // Gravity is a constant 5 units per second squared downward.
            velocity += new Vector2(0f, -5f) * Time.deltaTime;

            // Bounces only while falling, so a part still under groundY after a bounce is not
            // flipped back. For example, a y speed of -3 becomes 1.8.
            if (this.transform.position.y < groundY && velocity.y < 0) {
                velocity = new Vector2(velocity.x, -velocity.y * 0.6f);
            }

            this.transform.eulerAngles += new Vector3(0f, 0f, speedR * Time.deltaTime);

            // The isColorChanging guard keeps the fade and the delayed destroy from being queued
            // again on every frame while the fade runs.
            if (Time.time - t0 > life && isColorChanging == false) {
                StartColorChange(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 0.5f);
                Invoke("OnDestroy", 0.5f);
            }

            if (Time.time - t0BloodTrail > tIntervalBloodTrail) {
                Transform newBloodTrail = Instantiate(bloodTrail);
                newBloodTrail.GetComponent<BloodTrail>().OnInitialize(this.transform.position + new Vector3(0f, 0f, -0.1f), new Vector3(0f, 0f, Random.Range(0f, 360f)));

                t0BloodTrail = Time.time;
                // Each new gap is 0.16 to 0.24 seconds, so the spawns do not fall into an even
                // pattern.
                tIntervalBloodTrail = 0.2f * Random.Range(0.8f, 1.2f);
            }
        } else if(isNotFlyingButBloodTrail == true){
            if (Time.time - t0BloodTrail > tIntervalBloodTrail) {
                Transform newBloodTrail = Instantiate(bloodTrail);
                newBloodTrail.GetComponent<BloodTrail>().OnInitialize(this.transform.position + new Vector3(0.15f, 0.4f, -0.1f), new Vector3(0f, 0f, Random.Range(0f, 360f)));

                t0BloodTrail = Time.time;
                tIntervalBloodTrail = 0.2f * Random.Range(0.8f, 1.2f);
            }
        }

        if (isColorChanging == true) {
            GetComponent<SpriteRenderer>().color = currentColor;
        }
    }

    public void StartFlying(Vector2 newVelocity, float SpeedR, float groundY) {
        velocity = newVelocity;
        speedR = SpeedR;
        this.groundY = groundY;

        isFlying = true;
        // t0 starts the life countdown, so parts that never call this never fade.
        t0 = Time.time;
    }

    public void OnCreateBloodTrail() {
        
    }

    public void OnDestroy() {
        Destroy(this.gameObject);
    }
}
