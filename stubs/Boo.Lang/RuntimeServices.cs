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

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null || rhs == null)
				return false;
			Type lhsType = lhs.GetType();
			Type rhsType = rhs.GetType();
			if (IsNumeric(lhsType) && IsNumeric(rhsType))
			{
				if (IsIntegral(lhsType) && IsIntegral(rhsType))
					return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return lhs.Equals(rhs);
		}

		private static bool IsNumeric(Type type)
		{
			if (type.IsEnum)
				return false;
			TypeCode code = Type.GetTypeCode(type);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		private static bool IsIntegral(Type type)
		{
			TypeCode code = Type.GetTypeCode(type);
			return code >= TypeCode.SByte && code <= TypeCode.UInt64;
		}
	}
}
