using UnityEngine;

[System.Serializable]
public class DominationPoint   : MonoBehaviour {
	
	
	//speed of changing
	public float speedOfChangingByPlayer;
	
	//speed of changing to null
	public float speedOfChangingToNull;
	
	//time of no changing
	public float timeToWait;
	
	//how much owning now
	public float owning;
	
	//variable for pointing reference to its renderer material
	public Material pointMaterial;
	
	//pointer to own material
	private Material ownMaterial;
	
	// timer of no change
	private float timerOfNoChange;
	
	//the number of red player in zone now
	public int redPlayersAmount;
	
	//the number of blue player in zone now
	public int bluePlayersAmount;
	
	public PointScript associatedRoundPoint;
	
	public PointScript[] insidePoints;
	
	//setattings for domination point
	public DominationPoint()
	{
		speedOfChangingByPlayer = 0.1f;
		speedOfChangingToNull   = 0.1f;
		timeToWait = 5.0f;
	}
	
	//some Start
	public virtual void Start()
	{
		// The owning colour is shown by shifting the texture offset of the second material.
		// materials hands out a copy of the array, so the new one is handed back whole.
		Material[] materials = renderer.materials;
		materials[1] = new Material(pointMaterial);
		renderer.materials = materials;
		renderer.materials[1].mainTexture = pointMaterial.mainTexture;
	    renderer.materials[1].shader = Shader.Find("iPhone/Particles/Multiply Culled");
		ownMaterial = renderer.materials[1];
		
		setColorForOwning(0);
		
		//LETS FIND ASSOCIATED POINT
		float minDist = 1e+26f;
		UnityScript.Lang.Array assocPoints = new UnityScript.Lang.Array();
		associatedRoundPoint = null;
		// insidePoints collects every path point within the owning radius. associatedRoundPoint is
		// the nearest of them in 2D.
		foreach (PointScript p in  RoundPointsManager.roundPointList)
		{
			var dist = BaseAStarAlgorythm.DistanceIn2D(p.transform.position, transform.position);
			if (dist < GamePlayOptions.radiusOfDominationpointsOwningZone)
			{
				assocPoints.Add(p);
				
				if (dist < minDist)
				{
					minDist = dist;
					associatedRoundPoint = p;
				}
			}
		}
		
		insidePoints = (PointScript[]) assocPoints.ToBuiltin(typeof(PointScript));
	}
	
	
	//Получить следующую точку для контроля
	public virtual PointScript GetNextPointToControl(PointScript closestPoint)
	{
		//находим множество точек из тех точек которые нам доступны и принадлежат домин. точке
		UnityScript.Lang.Array available = new UnityScript.Lang.Array();
		foreach (PointScript point in closestPoint.connectedPoints)
			if (point != null)
				for (int i=0; i<insidePoints.Length; i++)
					if (point == insidePoints[i])
						available.Add(point);
					
		PointScript answerPoint = null;
					
		//если есть доступные точки, то возьмем случайную из них
		if (available.length > 0)
			answerPoint = (PointScript)available[Random.Range(0, available.length)];
		else
		{
			//нет доступный точек, берем просто самую близкую внутреннюю точку
			var minDist = 1e+26f;
			for (int i=0; i<insidePoints.Length; i++)	
				if (closestPoint != insidePoints[i])
				{
					var dist = BaseAStarAlgorythm.DistanceIn2D(closestPoint.transform.position, insidePoints[i].transform.position);
					if (dist < minDist)
					{
						minDist = dist;
						answerPoint = insidePoints[i] ;
					}
				}
		}
		return answerPoint;
	}
	
	//set color for owning
	public virtual Color setColorForOwning(float value)
	{
		// owning in [-1,1] maps to offset 0.33 .. -0.33.
		float offset = -value *0.33f; 
		ownMaterial.SetTextureOffset("_MainTex",new Vector2(offset,0));
		
		return default(Color);
	}
	
	//updating owning and checking for units inside
	public virtual void Update()
	{	
		if (NetworkOptions.inWarmUp) return;
		
		redPlayersAmount  = 0;
		bluePlayersAmount = 0;
		
		//check units inside for ai
		if (!NetworkOptions.isNetworkGame)
		{	
			Transform[] team = AIManager.targetsObjects;
			// Without a target list nothing is counted, and owning stays unchanged this frame.
			if (team == null) return;
			
	    	foreach (Transform currUnderControl in team)
			{	
				if (currUnderControl.gameObject.active)
				{
					BaseInfoForDomination infoDomination = (BaseInfoForDomination) currUnderControl.gameObject.GetComponent(typeof(BaseInfoForDomination));
				
					//lets count stuff in here!
					var dist = Vector3.Distance(currUnderControl.position, transform.position);
					if (dist < GamePlayOptions.radiusOfDominationpointsOwningZone)
					{
						//add counter for a correspoding team
						BallHealthSystem bHS = (BallHealthSystem) currUnderControl.gameObject.GetComponent(typeof(BallHealthSystem));
						
						// Any team number other than 1 counts as blue.
						if (bHS.teamNumber == 1)
						{ 
							redPlayersAmount += 1;
						}
						else
						{
							bluePlayersAmount += 1;
						}
						
						// A unit entering claims this point only if it has none, and it switches
						// its AI state to controlling it.
						if (infoDomination.ownPoint == null)
						{
							infoDomination.ownPoint = this; 
							infoDomination.DomAIState = DOMINATION_TYPES.DOM_CONTROL_POINT;
						}
						
					} else if (infoDomination.ownPoint == this)
					{
						infoDomination.ownPoint = null;
						if (infoDomination.DomAIState == DOMINATION_TYPES.DOM_CONTROL_POINT)
							infoDomination.DomAIState = DOMINATION_TYPES.DOM_INITIALL_VALUE;
					}	
				} // if current object is active	
			}
		}
		//check net units inside here!
		else
		{
			GameObject[] team = GameSingleton.NM.getTargetsObjectsForTeam((int)TEAM.FOR_WIN);
			if (team == null) return;
			
	    	foreach (GameObject currUnderControl in team)
			{			
				if ((currUnderControl != null) && (currUnderControl.active))
				{
					BaseInfoForDomination infoDomination = (BaseInfoForDomination) currUnderControl.GetComponent(typeof(BaseInfoForDomination));
				
					//lets count stuff in here!
					var dist = Vector3.Distance(currUnderControl.transform.position, transform.position);
					if (dist < GamePlayOptions.radiusOfDominationpointsOwningZone)
					{
						//add counter for a correspoding team
						BallHealthSystem bHS = (BallHealthSystem) currUnderControl.GetComponent(typeof(BallHealthSystem));
						
						if (bHS.teamNumber == 1)
						{ 
							redPlayersAmount += 1;
						}
						else
						{
							bluePlayersAmount += 1;
						}
						
						if (infoDomination.ownPoint == null)
						{
							infoDomination.ownPoint = this;
							infoDomination.DomAIState = DOMINATION_TYPES.DOM_CONTROL_POINT;
						}
						
					} else if (infoDomination.ownPoint == this)
					{
						infoDomination.ownPoint = null;
						if (infoDomination.DomAIState == DOMINATION_TYPES.DOM_CONTROL_POINT)
						infoDomination.DomAIState = DOMINATION_TYPES.DOM_INITIALL_VALUE;
					}	
				}						
			}	
		}
		
		if ((redPlayersAmount!=0)||(bluePlayersAmount!=0))
		{
			timerOfNoChange = 0;
		
			// Owning moves by the headcount difference times speed. For example, 2 red against 1
			// blue at 0.1 gives +0.1 per second, so a neutral point takes 10 s to capture. Equal
			// teams stall it.
			var deltaOwning = (redPlayersAmount - bluePlayersAmount)*speedOfChangingByPlayer*Time.deltaTime;
			var lastOwn = owning;
			owning = Mathf.Clamp(owning + deltaOwning,-1,1);
			// The completion effect fires only on the frame owning first reaches ±1.
			if (Mathf.Abs(owning) == 1 && lastOwn != owning) //here we'are instantiating final point
			{			
				Instantiate(GameSingleton.SM.dominationTakingComplete, transform.position, Quaternion.identity);
			}
		
			setColorForOwning(owning);
			
		}else
		{
			// A fully captured point never decays when empty.
			if ((owning == 1)||(owning == -1)) return;
				timerOfNoChange += Time.deltaTime;
			// An empty, partly taken point waits timeToWait seconds and then drifts back to 0. The
			// Max and Min calls stop it from crossing zero.
			if ((owning != 0)&&(timerOfNoChange>timeToWait))
			{
				if (owning > 0)
				{	
					var decayedOwning = owning - Time.deltaTime*speedOfChangingToNull;
					owning = Mathf.Max(decayedOwning,0);
					setColorForOwning(owning);
				}
				else
				{
					var decayedOwning = owning + Time.deltaTime*speedOfChangingToNull;
					owning = Mathf.Min(0, decayedOwning);
					setColorForOwning(owning);
				}
			} 
		}	
	}
}
