/*
 * Applies acid damage every frame to each target inside one of several circles, measured in 2D.
 * The damage is damageInSecond scaled by Time.deltaTime, so it is a rate per second. The target
 * list is rebuilt every frame: in a network game from the team list with nulls dropped, otherwise
 * from AIManager.
 */
using UnityEngine;

[System.Serializable]
public class AcidBigScript: MonoBehaviour {
    public Transform[] sphereCenters;	
	/// <summary>
	/// Radius of the circle around the center at the same index; it must have at least as many
	/// entries as sphereCenters.
	/// </summary>
	public float[] sphereRadiuses;
	public float damageInSecond = 20;

	public void Update () {
        Transform[] targetsObjects;
        if(NetworkOptions.isNetworkGame){
            GameObject[] gos = GameSingleton.NM.getTargetsObjectsForTeam((int)TEAM.FOR_WIN);
            if(gos==null)
                return;
            UnityScript.Lang.Array targetTransformsRemoveNull = new UnityScript.Lang.Array();
            for(int tt=0; tt<gos.Length; tt++)
                if(gos[tt]!=null)
                    targetTransformsRemoveNull.Add(gos[tt].transform);
            targetsObjects = (Transform[])targetTransformsRemoveNull.ToBuiltin(typeof(Transform));
        }else{
            targetsObjects = AIManager.targetsObjects;
            if(targetsObjects==null)
			    return;
        }
		for(int i=0; i<targetsObjects.Length; i++){
		    for(int k=0; k<sphereCenters.Length; k++){
		        if(BaseAStarAlgorythm.DistanceIn2D(targetsObjects[i].position, sphereCenters[k].position) >= sphereRadiuses[k])
					continue;
				BallHealthSystem ball = (BallHealthSystem)targetsObjects[i].gameObject.GetComponent(typeof(BallHealthSystem));
				// Dead or inactive targets are passed over for this circle, and the loop moves on
				// to the next one.
				if (ball.healthPoints<=0 || targetsObjects[i].gameObject.active==false)
				    continue;
				if(NetworkOptions.isNetworkGame){
                    // Passes no emitter view ID and weapon type -1, unlike AcidScript, which
                    // passes its emitter and ACID.
                    ball.NetApplyDamage(damageInSecond*Time.deltaTime, Vector3.zero, NetworkViewID.unassigned, -1, true);
                }else{
                    ball.StartCoroutine(ball.ApplyDamage(damageInSecond*Time.deltaTime, null, -1, true));
                }
				// A target where circles overlap is burnt by one of them.
				break;
		    }
        }
	}
}
