// Stand-in for the Boo runtime: the RuntimeServices helpers the compiled UnityScript calls.
using System;
using System.Globalization;

namespace Boo.Lang
{
	// Only here so that `using Boo.Lang;` compiles.
	internal static class BooLangNamespace
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (IsNumeric(value.GetType()) && IsNumeric(toType))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot convert " + value.GetType() + " to " + toType + ".");
		}

		private static bool IsNumeric(Type type)
		{
			if (type.IsEnum)
				return false;
			TypeCode code = Type.GetTypeCode(type);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
