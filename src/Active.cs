/*
 * Static helpers set the legacy active flag of a GameObject, reached directly, through its
 * Transform or through any Component on it. The recursive overloads set the object, then walk its
 * Transform children depth first. SetChildren runs that walk on each child but leaves the parent
 * itself as it is.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Active
{
	public static void Set(  GameObject @object , bool value )
	{
		@object.active = value;
	}

	public static void Set (  Transform transform , bool value )
	{
		transform.gameObject.active = value;
	}

	public static void Set (  Component component , bool value )
	{
		component.gameObject.active = value;
	}

	public static void SetRecursive (  Component component , bool value )
	{
		Active.SetRecursive(component,value,false);
	}

	public static void SetRecursive (  Component component , bool value , bool force )
	{
		// An unforced call stops here when the root already has the value, leaving its subtree as
		// it is. Children are always forced, so every descendant is written even if some already
		// match.
		if (component.gameObject.active==value && !force) return;
		Active.Set(component,value);

		foreach ( Transform child in component.transform )
		{
			Active.SetRecursive(child,value,true);
		}
	}

	public static void SetRecursive (  GameObject @object , bool value )
	{
		Active.SetRecursive(@object,value,false);
	}

	public static void SetRecursive (  GameObject @object , bool value , bool force )
	{
		if (@object.active==value && !force) return;
		Active.Set(@object,value);

		foreach ( Transform child in @object.transform )
		{
			Active.SetRecursive(child,value,true);
		}
	}

	public static void SetRecursive (  Transform transform , bool value )
	{
		Active.SetRecursive(transform,value,false);
	}

	public static void SetRecursive (  Transform transform , bool value , bool force )
	{
		if (transform.gameObject.active==value && !force) return;
		Active.Set(transform,value);

		foreach ( Transform child in transform )
		{
			Active.SetRecursive(child,value,true);
		}
	}

	public static void SetChildren (  GameObject @object , bool value )
	{
		// Each child goes through the unforced overload, so a child that already has the value
		// keeps its whole subtree unchanged.
		foreach ( Transform child in @object.transform )
		{
			Active.SetRecursive(child,value);
		}
	}

	public static void SetChildren (  Transform transform , bool value )
	{
		foreach ( Transform child in transform )
		{
			Active.SetRecursive(child,value);
		}
	}
}
