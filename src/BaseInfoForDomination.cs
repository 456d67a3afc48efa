using UnityEngine;

/// <summary>
/// What a ball knows in a domination game: the point it owns or stands in, whether it was hit,
/// and for a bot the point it heads for.
/// </summary>
[System.Serializable]
public class BaseInfoForDomination : MonoBehaviour
{
	public bool isAttacked;
	public DominationPoint ownPoint;
	public DOMINATION_TYPES DomAIState;
	public bool stopSearchPath;
	public DominationPoint DomTarget;
	public DominationPoint controlPoint;
	public BallHealthSystem healthSystem;
	public BaseAI aiComponent;

	public virtual void Awake()
	{
	}

	/// <summary>
	/// The infos of the other team's balls.
	/// </summary>
	public virtual UnityScript.Lang.Array GetMyPartners()
	{
		return new UnityScript.Lang.Array();
	}

	public virtual void Main()
	{
	}
}
