using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the mesh GUI from the orthographic GUI camera it sits on. The elements on its children
/// are its menus; each frame it hands touches to them and renders the active ones. The layout is
/// drawn for 640 pixels of height (768 on iPad), so iPhoneMul turns screen pixels into layout
/// pixels.
/// </summary>
[System.Serializable]
public class amGUIManager : MonoBehaviour
{
	public static float PIXEL_SIZE = 0.01f;
	public static int SCREEN_WIDTH;
	public static int SCREEN_HEIGHT;
	public static float iPhoneMul = 1;
	public static bool iPad;

	public Material[] materialList;
	public int layer;

	class Finger
	{
		public amGUIElement element;
		public Vector2 start, last, speed;
	}

	private Dictionary<int, Finger> _fingers = new Dictionary<int, Finger>();

	public virtual void Start()
	{
		Init();
	}

	public virtual void Init()
	{
		SCREEN_WIDTH = Screen.width;
		SCREEN_HEIGHT = Screen.height;
		// A 4:3 screen gets the iPad layout.
		iPad = SCREEN_WIDTH < SCREEN_HEIGHT * 1.45f;
		iPhoneMul = (iPad ? 768.0f : 640.0f) / SCREEN_HEIGHT;
		amGUIElement._manager = this;
		if (camera)
		{
			camera.orthographic = true;
			camera.orthographicSize = SCREEN_HEIGHT * 0.5f * iPhoneMul * PIXEL_SIZE;
		}
		InitElements();
	}

	public virtual void InitElements()
	{
		foreach (var element in amGUIElement.ChildElements(transform))
			element.Init(this, Vector2.zero, 0, layer);
	}

	public virtual void Update()
	{
		Render(Time.deltaTime);
	}

	/// <summary>
	/// A new finger goes to the first active element that takes it; that element then gets its
	/// moves and its release, with the speed of the last move in pixels per second.
	/// </summary>
	public virtual void Render(float deltaTime)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			Vector2 position = new Vector2(touch.position.x, SCREEN_HEIGHT - touch.position.y);
			Finger finger;
			if (touch.phase == TouchPhase.Began)
			{
				var taken = amGUIElement.PressChildren(transform, touch.fingerId, position);
				if (taken) _fingers[touch.fingerId] = new Finger { element = taken, start = position, last = position };
			}
			else if (_fingers.TryGetValue(touch.fingerId, out finger))
			{
				if (position != finger.last && deltaTime > 0) finger.speed = (position - finger.last) / deltaTime;
				finger.last = position;
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					_fingers.Remove(touch.fingerId);
					finger.element.Release(position, finger.start, finger.speed);
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					finger.element.Move(position, finger.start);
				}
			}
		}
		amGUIElement.RenderChildren(transform, deltaTime);
	}

	public virtual void Click() {}

	public void Click(int elementID)
	{
		Click(elementID, 0);
	}

	public virtual void Click(int elementID, int value) {}

	public virtual void ClickStore(int elementID, float value) {}

	public void SendMsg(int elementID, int value)
	{
		amGUIElement.SendMsgChildren(transform, elementID, value);
	}

	/// <summary>
	/// Any element below the camera with that id, shown or not; null when there is none.
	/// </summary>
	public amGUIElement GetElement(int elementID)
	{
		return Find(transform, elementID);
	}

	static amGUIElement Find(Transform parent, int elementID)
	{
		foreach (Transform child in parent)
		{
			var element = (amGUIElement)child.GetComponent(typeof(amGUIElement));
			if (element && element.elementID == elementID) return element;
			var found = Find(child, elementID);
			if (found) return found;
		}
		return null;
	}

	/// <summary>
	/// Shows the menu with that id and everything in it, and hides the other menus.
	/// </summary>
	public void ActivateMenu(int menuID)
	{
		foreach (var menu in amGUIElement.ChildElements(transform))
			if (menu.elementID != menuID) Active.SetRecursive(menu, false);
		foreach (var menu in amGUIElement.ChildElements(transform))
			if (menu.elementID == menuID) Active.SetRecursive(menu, true, true);
	}

	// The game screen's entries (GUIManagerGame).
	public virtual void PauseGame() {}
	public virtual System.Collections.IEnumerator ResumeGame() { yield break; }
	public virtual void RestartCampaignLevel() {}
	public virtual void NextCampaignLevel() {}
	public virtual void LeaveGame() {}
	public virtual void StartGame() {}
	public virtual void ChangeTeam() {}
	public virtual void EndGame(bool isPlayerWon) {}
	public virtual void Main() {}
}
