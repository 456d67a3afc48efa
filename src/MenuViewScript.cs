using UnityEngine;

/// <summary>
/// One view of the 3D menu: where the camera stands for it, the views a swipe right, up, left or
/// down leads to (null where none), and its pages of items, one shown at a time.
/// </summary>
[System.Serializable]
public class MenuViewScript : MonoBehaviour
{
	public MenuViewScript[] connectedViews = new MenuViewScript[4];
	public Transform cameraPoint;
	public GameObject[] pages = new GameObject[0];

	private int _page;

	/// <summary>
	/// Turns delta pages on, staying within the first and the last.
	/// </summary>
	public virtual void changePageTo(int delta)
	{
		if (pages.Length == 0) return;
		_page = Mathf.Clamp(_page + delta, 0, pages.Length - 1);
		for (int i = 0; i < pages.Length; i++) pages[i].SetActiveRecursively(i == _page);
	}
}
