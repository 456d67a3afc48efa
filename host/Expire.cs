// Stand-in for the lifetime of the game's effect and sound assets, which are not here: the
// placeholder object removes itself, as a played particle effect or sound clip's object would.
using UnityEngine;

namespace GameHost {
	public class Expire : MonoBehaviour {
		public float seconds = 1;

		void Start() { Destroy(gameObject, seconds); }
	}
}
