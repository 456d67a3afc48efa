// Builds the mesh GUI's objects for the scenes: the GUI camera with its manager, and the
// elements with their inspector fields. Rects are layout pixels around the screen centre.
using System;
using UnityEngine;

namespace GameHost {
	/// <summary>
	/// Every element is a new GameObject at its parent's origin, so on screen it is placed by rect
	/// and elementID rather than by its transform.
	/// </summary>
	public static class Gui {
		// The manager's materials, each a blank 1024 x 1024 picture.
		public static Material[] Materials() {
			// The eight materials are named gui0 to gui7, and materialID values on elements index
			// into this array.
			Material[] list = new Material[8];
			for (int i = 0; i < list.Length; i++)
				list[i] = new Material((Shader)null) { name = "gui" + i, mainTexture = Scenes.Blank("gui" + i, 1024, 1024) };
			return list;
		}

		public static T Camera<T>(string name) where T : amGUIManager {
			GameObject go = new GameObject(name, typeof(Camera));
			// The GUI camera sits 100 units up and draws the GUI layer.
			go.transform.position = new Vector3(0, 100, 0);
			T manager = (T)go.AddComponent(typeof(T));
			manager.materialList = Materials();
			manager.layer = LayerMask.NameToLayer("GUI");
			return manager;
		}

		public static T Add<T>(Component parent, string name, int id, Rect rect) where T : amGUIElement {
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			T element = (T)go.AddComponent(typeof(T));
			element.elementID = id;
			element.rect = rect;
			return element;
		}

		// An element that only groups others, so they are shown and hidden together: a menu under
		// the manager, or a group within a menu.
		public static amGUIElement Menu(Component parent, string name, int id) {
			// A menu has an empty rect, so it only holds children that are shown or hidden with
			// it.
			return Add<amGUIElement>(parent, name, id, new Rect());
		}

		public static amGUIButton Button(Component parent, string name, int id, Rect rect) {
			amGUIButton b = Add<amGUIButton>(parent, name, id, rect);
			// The up cell is the top-left cell of the button's size, and the down cell sits
			// directly below it. A 64 by 64 button reads (0, 0) up and (0, 64) down.
			b.upRect = new Rect(0, 0, rect.width, rect.height);
			b.downRect = new Rect(0, rect.height, rect.width, rect.height);
			return b;
		}

		public static amGUILabel Label(Component parent, string name, int id, float x, float y, string text) {
			amGUILabel l = Add<amGUILabel>(parent, name, id, new Rect(x, y, 0, 0));
			// Labels always use material 1.
			l.materialID = 1;
			l.text = text;
			return l;
		}

		public static amGUIPictire Picture(Component parent, string name, int id, Rect rect) {
			amGUIPictire p = Add<amGUIPictire>(parent, name, id, rect);
			// The picture defaults to the top-left cell of its own size; callers replace
			// pictureRect to pick another cell.
			p.pictureRect = new Rect(0, 0, rect.width, rect.height);
			return p;
		}

		public static amGUIButtonWideValue Choice(Component parent, string name, int id, Rect rect, int count) {
			amGUIButtonWideValue b = Add<amGUIButtonWideValue>(parent, name, id, rect);
			b.buttonRect = new Rect(0, 0, 64, rect.height);
			b.textRect = new Rect[count];
			// There is one text cell per value, 32 pixels apart, to the right of the 64-wide
			// button cell. With a count of 3, the cells start at y = 0, 32 and 64.
			for (int i = 0; i < count; i++) b.textRect[i] = new Rect(64, i * 32, 200, 32);
			b.upColor = Color.white;
			b.downColor = Color.yellow;
			return b;
		}

		public static amGUISpinner Spinner(Component parent, string name, int id, Rect rect, int count) {
			amGUISpinner s = Add<amGUISpinner>(parent, name, id, rect);
			s.elementsCount = count;
			// The element cells are 40-pixel squares stacked in one column, 40 × count high, with
			// three visible at a time.
			s.elementsRect = new Rect(0, 0, 40, 40 * count);
			s.visibleElementsCount = 3;
			return s;
		}

		public static amGUISliderDiscret Steps(Component parent, string name, int id, Rect rect) {
			amGUISliderDiscret s = Add<amGUISliderDiscret>(parent, name, id, rect);
			s.arrowRect = new Rect(0, 0, 40, 40);
			// The arrow cell is 40 by 40, and the 10 by 30 step cell sits just right of it.
			s.elementRect = new Rect(40, 0, 10, 30);
			s.elementCount = 10;
			return s;
		}

		public static amGUISlider Slider(Component parent, string name, Rect rect, string key, float value) {
			// Sliders always take id 0. The pressed knob cell sits 40 pixels right of the normal
			// one, and the value is stored under key, starting at value.
			amGUISlider s = Add<amGUISlider>(parent, name, 0, rect);
			s.sliderRect = new Rect(0, 0, 40, rect.height);
			s.pressedSliderRect = new Rect(40, 0, 40, rect.height);
			s.playerPrefsKey = key;
			s.defaultValue = value;
			return s;
		}

		// A scrolling list of three visible entries (276 pixels high), with its labels and arrows.
		public static amGUIList List(Component parent, string name, int id, float x, float y, string[] captions, string[] content, int[] frames, int frameCount, float width = 480) {
			// The visible list is 276 pixels high. The frame cells are 308 wide, stacked 116
			// pixels per frame.
			amGUIList list = Add<amGUIList>(parent, name, id, new Rect(x, y, width, 276));
			list.backRect = new Rect(0, 512, 64, 64);
			list.frameRect = new Rect(0, 0, 308, 116 * frameCount);
			list.frameCount = frameCount;
			list.elementFrame = frames;
			list.captions = captions;
			list.content = content;
			list.lables = new amGUILabel[3];
			list.arrows = new amGUIPictire[3];
			for (int i = 0; i < 3; i++) {
				list.lables[i] = Label(list, name + " text " + i, 0, 0, 0, "");
				// Arrow i is placed at (x + width - 40, y + 20 + 100i). With the defaults at the
				// origin, the arrows start at y = 20, 120 and 220, and the last one ends at 252,
				// inside the 276-pixel list.
				list.arrows[i] = Picture(list, name + " arrow " + i, 0, new Rect(x + width - 40, y + 20 + 100 * i, 32, 32));
			}
			return list;
		}
	}
}
