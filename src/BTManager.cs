/*
 * Destroys its own game object as soon as Unity wakes it.
 */
using UnityEngine;

public class BTManager : MonoBehaviour
{
	public  BTManager ()
	{
	}
	
	public virtual void Awake ()
	{
		Object.Destroy(gameObject);
	}
	
	public virtual void Main ()
	{
	}
	
}
