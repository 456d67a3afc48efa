/*
 * Damages balls near this acid object every frame and attributes the damage to the emitting object
 * with the ACID weapon type. Start takes a one-time snapshot of the targets and can schedule
 * self-destruction. Update then walks that snapshot and skips targets that are missing, inactive,
 * dead or out of range. Bots in range are made to start turning, and a hard bot is spared its own
 * acid.
 */
using UnityEngine;

[System.Serializable]
public class AcidScript: MonoBehaviour {
    public float damageInSecond = 20;
    /// <summary>
    /// Seconds until DeleteObject destroys this object; 0 means it is never scheduled.
    /// </summary>
    public float timeToCleanUp;
    public bool isDamaging = true;
    
    public GameObject emmiter;
    public RigidAssign emiterRA;
    
    private Transform[] targetsObjects;

    public void Start() {
        if(timeToCleanUp!=0)
           Invoke("DeleteObject", timeToCleanUp);
        if(NetworkOptions.isNetworkGame){
            GameObject[] gos = GameSingleton.NM.getTargetsObjectsForTeam((int)TEAM.FOR_WIN);
            if(gos==null)
                gos = new GameObject[0];
            // Has the same length as gos, so slots for null entries stay null and Update skips
            // them.
            targetsObjects = (Transform[])new UnityScript.Lang.Array(gos.Length).ToBuiltin(typeof(Transform));
            for(int i=0; i<gos.Length; i++){
                GameObject go = gos[i];
                if(go)
                    targetsObjects[i] = go.transform;
            }
        }else {
            targetsObjects = AIManager.targetsObjects;
            if(targetsObjects==null)
                targetsObjects = (Transform[])new UnityScript.Lang.Array().ToBuiltin(typeof(Transform));
        }
    }

	public void DeleteObject(){
		Destroy(this.gameObject);
	}

	public void Update () {
	    if (isDamaging == false)
	        return;
	    for(int i=0; i<targetsObjects.Length; i++){
	        // A ball that has gone since Start (a client that left) is passed over.
	        if(!targetsObjects[i] || targetsObjects[i].gameObject.active==false)
				continue;
				
	        BallHealthSystem ball = (BallHealthSystem)targetsObjects[i].gameObject.GetComponent(typeof(BallHealthSystem));
	        if(ball.healthPoints<=0)
				continue;
	        else if(BaseAStarAlgorythm.DistanceIn2D(transform.position, targetsObjects[i].position) > GamePlayOptions.acidDamageRadius)
				continue;
	        else if(targetsObjects[i].gameObject.tag=="Enemy"){
	            BaseAI bot = (BaseAI)targetsObjects[i].gameObject.GetComponent(typeof(BaseAI));
	            // Triggered for every bot in range, the emitter included, before the hard-bot
	            // check.
	            if(bot.startTurningMovement==false)
	                bot.StartTurningMovement();
                //for hard bot don't damage itself
	            if(bot.BotComplexity==BOT_COMPLEXITY_TYPES.HARD_BOT && targetsObjects[i].gameObject==emmiter)
	                continue;
	        }
	        if(NetworkOptions.isNetworkGame)
                ball.NetApplyDamage(damageInSecond*Time.deltaTime, Vector3.zero, emmiter==null?NetworkViewID.unassigned:emmiter.networkView.viewID, (int)WEAPON_TYPES.ACID, true);
	        else
	            ball.StartCoroutine(ball.ApplyDamage(damageInSecond*Time.deltaTime, emmiter, (int)WEAPON_TYPES.ACID, true));
	    }
	}
}
