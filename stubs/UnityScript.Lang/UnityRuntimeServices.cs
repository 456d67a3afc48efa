// Stand-in for the UnityScript runtime: the helper that for-in loops call on each item.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Writes a value-type loop variable back into the collection; the game only iterates
		// a Transform's children, so there is nothing to write back.
		public static void Update(IEnumerator e, object value)
		{
		}
	}
}
