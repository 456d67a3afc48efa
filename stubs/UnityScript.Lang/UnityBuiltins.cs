// Stand-in for the UnityScript runtime: the parseInt and parseFloat built-ins.
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		private static readonly Regex LeadingInt = new Regex(@"^\s*[+-]?\d+");
		private static readonly Regex LeadingFloat = new Regex(@"^\s*[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");

		// Like JavaScript, reads the leading integer ("12abc" gives 12); 0 if there is none or it does not fit.
		public static int parseInt(string value)
		{
			if (value == null)
				return 0;
			Match match = LeadingInt.Match(value);
			int result;
			if (match.Success && int.TryParse(match.Value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out result))
				return result;
			return 0;
		}

		// Reads the leading decimal number ("1.5x" gives 1.5); 0 if there is none.
		public static float parseFloat(string value)
		{
			if (value == null)
				return 0;
			Match match = LeadingFloat.Match(value);
			float result;
			if (match.Success && float.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return result;
			return 0;
		}
	}
}
