/*
 * Runs a countdown sprite through three one-second steps, each fading from opaque to clear while
 * scaling from 1 to 9, and destroys the object when the third step ends.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
	
	public CountDown() : base() {
	   this.counter = 2;
	   this.time = 1.0f;
	}

    private int counter;
    private float time;
    private amGUIPictire _pict;
    private float _mul;

    public virtual void Start()
    {
        this._pict = (amGUIPictire)  this.GetComponent( typeof( amGUIPictire) ); 
        this._mul = 1 / this.time;
    }

    public virtual void Update()
    {
        if ( this.time <= 0 )
        {
            // Adding one instead of resetting keeps this frame's overshoot, so the steps do not
            // drift; the counter at 1 then picks x 880, and at 0 picks x 928.
            this.time++;
            this.counter--;
            this._pict.SetUV( new Rect( 832 + 48 * (2 - this.counter), 176, 48, 48 ) );
        }
        if ( this.counter < 0 ) Object.Destroy( this.gameObject );
        this.time -= Time.deltaTime;
        this._pict.SetColor( new Color( 1.0f, 1.0f, 1.0f, this.time * this._mul ) );
        this.transform.localScale = new Vector3( 9f - this.time * 8f, 9f - this.time * 8f, 1f );
    }

}
