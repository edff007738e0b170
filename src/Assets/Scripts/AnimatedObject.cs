/*
 * Runs time-based tweens of position, renderer color and scale from Update, each switched on by a
 * flag that one of the start methods sets. Every tween reads the same t0Anim and animLength, so
 * starting a second kind of animation restarts the clock and duration of any other still running.
 * Movement is only computed into pCurrent; derived classes copy it onto their transform
 * themselves. Derived classes override OnFinishMoving to react when a move ends, and must call
 * base.Awake so that originalSize is captured.
 */
using UnityEngine;

public class AnimatedObject : MonoBehaviour {
	
	// animate appear or disappear
	
	public float t0Anim;
	public float animLength;
	
	public bool isMoving;
	public bool isBouncing;
	public bool isColorChanging;
	public bool isSlowingDown;
	public bool isAppearing;					// is changing scale
	public bool isDisappearing;
	
	public Vector2 pStart;
	public Vector2 pEnd;
	public Vector2 pCurrent;
	
	public Color startColor;
	public Color endColor;
	public Color currentColor;
	
	public float endSize;
	public float startSize;
	/// <summary>
	/// Scale captured in Awake; appear and disappear multiply it by the animated factor, so a size
	/// of 1 means the object's original scale.
	/// </summary>
	public Vector3 originalSize;

	public virtual void Awake()
	{
		isMoving = false;
		isBouncing = false;
		isSlowingDown = false;
		isColorChanging = false;
		currentColor = Color.white;
		originalSize = transform.localScale;
	}

	public virtual void Start()
	{

	}

	public virtual void Update()
	{
		// move
		if(isMoving)
		{
			// finished
			if(Time.time - t0Anim > animLength)
			{
				// Checked before any curve is evaluated, so once animLength has passed,
				// OnFinishMoving replaces the last curve value with exactly pEnd.
				OnFinishMoving();
			}
			// bouncing
			else if(isBouncing)
			{
				// With s = elapsed/animLength the factor is sin(π/2·s) + 0.16·sin(π·s). At s = 0.8
				// it is 0.951 + 0.094 ≈ 1.045, so the object overshoots pEnd and settles back to
				// exactly pEnd at s = 1.
				pCurrent = pStart + (pEnd - pStart) *
					(Mathf.Sin((Time.time - t0Anim)/animLength * Mathf.PI * 0.5f) + 
					0.16f*Mathf.Sin((Time.time - t0Anim)/animLength * Mathf.PI * 1f));
			}
			// slow down (move slowly)
			else if(isSlowingDown)
			{
				// Ease-out: the factor sin(π/2·s) rises fastest at the start and reaches 1 with
				// zero speed at s = 1.
				pCurrent = pStart + (pEnd - pStart) *
					Mathf.Sin((Time.time - t0Anim)/animLength * Mathf.PI * 0.5f);
			}
			// starting to move (quickly)
			else
			{
				// Because sin(x + π/2) = cos(x), this is pEnd - (pEnd - pStart)·cos(π/2·s): pStart
				// at s = 0 and pEnd at s = 1, with zero speed at the start and the highest speed
				// at the end.
				pCurrent = pEnd - (pEnd - pStart) *
					Mathf.Sin((Time.time - t0Anim)/animLength * Mathf.PI*0.5f + Mathf.PI*0.5f);
			}
		}
		
		// color		
		if(isColorChanging)
		{
			// finish
			if(Time.time - t0Anim > animLength)
			{
				isColorChanging = false;
				currentColor = endColor;
			}
			// change
			else
			{
				// Ease-out blend start + (end - start)·sin(π/2·s). For an alpha fade from 1 to 0,
				// alpha is about 0.29 at s = 0.5.
				float curTime = Time.time - t0Anim;
				
				// change color
				currentColor = (endColor - startColor) * 
					Mathf.Sin(curTime / animLength * Mathf.PI/2) + startColor;

				// assign color
				if(GetComponent<Renderer>() != null)
				{
					GetComponent<Renderer>().material.color = currentColor;
				}
			}
		}
		
		// scale
		if(isAppearing)
		{
			float curTime = Time.time - t0Anim;
			
			// Scale is startSize + (endSize - startSize)·sin(π/2·s) + 0.1·sin(π·s). The 0.1 bump
			// is absolute and does not scale with the size range, which gives a small pop past the
			// target before the end.
			float scale = (endSize - startSize)*Mathf.Sin(curTime/animLength*Mathf.PI/2)
				+ 0.1f * Mathf.Sin(curTime/animLength*Mathf.PI) + startSize;
				
			// change size
			transform.localScale = originalSize * scale;
			
			
			// end
			if(curTime > animLength)
			{
				// Snapped to endSize because the last frame's curve value is taken slightly before
				// or after s = 1.
				isAppearing = false;
			
				// set exact ending size
				transform.localScale = originalSize * endSize;
			}
		}
		
		// scale
		if(isDisappearing)
		{
			float curTime = Time.time - t0Anim;
			
			// Scale is endSize + (startSize - endSize)·(cos(π/2·s) + 0.4·sin(π·s)). At s = 0.5 the
			// bracket is 0.707 + 0.4 ≈ 1.11, so the object swells past startSize before it shrinks
			// to endSize.
			float scale = (startSize - endSize)*
				(Mathf.Sin(curTime/animLength*Mathf.PI/2 + Mathf.PI/2)
				 + 0.4f * Mathf.Sin(curTime/animLength*Mathf.PI))
				+ endSize;
				
			// change size
			transform.localScale = originalSize * scale;
					
			// end
			if(curTime > animLength)
			{
				isDisappearing = false;
			}
		}
	}

	// actions for derived classes when finished
	public virtual void OnFinishMoving()
	{
		isMoving = false;
		pCurrent = pEnd;
	}
	
	////////////////////////////////
	// external interface
	
	public virtual void StartMoving(Vector2 sPosition, Vector2 ePosition, float length, bool isSlowingDown = true)
	{
		// The parameter shadows the field. Passing false selects the curve that starts slowly and
		// speeds up.
		this.isSlowingDown = isSlowingDown;
		isMoving = true;
		isBouncing = false;
		animLength = length;
		t0Anim = Time.time;
		pStart = sPosition;
		pEnd = ePosition;
		pCurrent = pStart;
	}
	
	public virtual void StartMovingBounce(Vector2 sPosition, Vector2 ePosition, float length, bool isSlowingDown = true)
	{
		this.isSlowingDown = isSlowingDown;
		isMoving = true;
		isBouncing = true;
		animLength = length;
		t0Anim = Time.time;
		pStart = sPosition;
		pEnd = ePosition;
		pCurrent = pStart;
	}
	
	public virtual void StartColorChange(Color startColor, Color endColor, float length)
	{
		isColorChanging = true;
		this.startColor = startColor;
		this.endColor = endColor;
		animLength = length;
		t0Anim = Time.time;
	}
	
	// change scale the object
	public virtual void OnAppear(float startSize, float endSize, float length)
	{
		this.startSize = startSize;
		this.endSize = endSize;
		animLength = length;
		isAppearing = true;
		t0Anim = Time.time;
	}

	public virtual void OnDisappear(float startSize, float endSize, float length)
	{
		this.startSize = startSize;
		this.endSize = endSize;
		animLength = length;
		isDisappearing = true;
		t0Anim = Time.time;
	}
}
