/*
 * Drops a coin that bounces with a shrinking height and drifts right until it settles, with its
 * shadow held at a fixed offset below it. When a tap calls OnPickUp, the bounce stops and
 * AnimatedObject movement flies the coin toward a fixed point. OnPickUp also credits the coin
 * total, shows a floating "+N Gold" popup and removes the object 0.8 seconds later.
 */
using UnityEngine;

public class GoldCoin : AnimatedObject {
	public ManagerGeneral mGeneral;
	public Transform coin;
	public Transform shadow;
	public int amount;
	public float h;
	public float hSpeed;
	public float x;
	public float xSpeed;
	public bool isPickedUp;
	public Vector3 pInitial;
	public AudioSource audioCollect;
	// Use this for initialization
	public override void Awake () {
		base.Awake ();
		GameObject goMG = GameObject.Find ("ManagerGeneral");
		mGeneral = goMG.GetComponent<ManagerGeneral> ();
		isPickedUp = false;
		h = 0.5f;
		hSpeed = 0.5f;
		xSpeed = 0.7f;
		x = 0;
	}
	
	public override void Start () {
		base.Start ();
		// Start runs after the spawner has placed the coin, so pInitial is the spawn point that
		// the bounce and drift are measured from.
		pInitial = transform.position;
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update ();
		if (isMoving){
			transform.position = new Vector3(pCurrent.x,pCurrent.y,transform.position.z);
		}
		if (!isPickedUp){
			if (h < 0.01f){
				h = 0f;
			}
			else {
				h -= hSpeed*Time.deltaTime;
			}
			// h falls by 0.5 per second from 0.5, so the bounce dies out after about one second,
			// and |cos(3πt)| gives three hops per second.
			float pY = h*Mathf.Abs(Mathf.Cos(Time.time*Mathf.PI*3));
			if (xSpeed < 0.02f){
			}
			else {
				x += xSpeed*Time.deltaTime;
				// xSpeed loses 0.4 per second from 0.7, so the drift stops after about 1.75
				// seconds, about 0.6 units to the right.
				xSpeed -= 0.4f*Time.deltaTime;
			}
			coin.position = new Vector3(pInitial.x+x,pInitial.y+pY,coin.position.z);
			shadow.position = new Vector3(pInitial.x+x,pInitial.y-0.25f,coin.position.z);
		}
	}

	public void OnPickUp(){
		audioCollect.Play ();
		isPickedUp = true;
		shadow.GetComponent<SpriteRenderer>().enabled = false;
		StartMoving (new Vector2 (transform.position.x,transform.position.y), new Vector2 (3f, 3.5f), 0.5f, true);
		mGeneral.numCoin += amount;
		mGeneral.panelTop.UpdateNumCoin ();
		Invoke ("OnDestroy", 0.8f);
		Transform infoPopup = Instantiate (mGeneral.mGameplay.prefInfoPopup);
		infoPopup.SetParent (mGeneral.mGameplay.canvasGameplay.transform, true);
		infoPopup.localScale = new Vector3 (1f, 1f, 1f);
		infoPopup.GetComponent<InfoPopup> ().OnInitialize (new Vector2 (transform.position.x, transform.position.y));
		infoPopup.GetComponent<InfoPopup> ().OnAppear ("+" + amount.ToString() + " Gold");

		if (mGeneral.panelTutorial.isInTutorial && mGeneral.panelTutorial.step == PanelTutorial.Step.PickUpGold){
			mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.CompleteIntro);
		}
	}

	public void OnDestroy(){
		Destroy (this.gameObject);
	}
}
