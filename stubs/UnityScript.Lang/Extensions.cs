// Stand-in for the UnityScript runtime: the length extension on built-in arrays.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array a)
		{
			return a.Length;
		}
	}
}
