// The lifetime of a placeholder effect or sound: it removes itself, as a played particle effect
// or sound clip's object would.
using UnityEngine;

namespace GameHost {
	public class Expire : MonoBehaviour {
		public float seconds = 1;

		void Start() { Destroy(gameObject, seconds); }
	}
}
