/*
 * Grows this object's scale evenly from the start plasma radius to the end one over
 * GamePlayOptions.PlasmaAnimationDelay seconds, then destroys it.
 */
using UnityEngine;

[System.Serializable]
public class plasmaAnimation: MonoBehaviour {
    public float liveInterval;
    private float t = 0;
	private float rate;

	private Vector3 startScale;		
	private Vector3 endScale;

	public void Start(){
    liveInterval=GamePlayOptions.PlasmaAnimationDelay;
		// Example: a delay of 0.5 gives a rate of 2, so t passes 1 after about half a second.
		rate = 1/liveInterval;
		t = 0;
	
	   startScale = new Vector3(GamePlayOptions.PlasmaRadiusStart,GamePlayOptions.PlasmaRadiusStart,GamePlayOptions.PlasmaRadiusStart);		
	 	endScale = new Vector3(GamePlayOptions.PlasmaRadiusEnd,GamePlayOptions.PlasmaRadiusEnd,GamePlayOptions.PlasmaRadiusEnd);
	}

	public void Update () {
	    t += Time.deltaTime * rate;
		this.transform.localScale = Vector3.Lerp(startScale, endScale, t);
		
		if (t > 1) Destroy(this.gameObject);
	}
}
