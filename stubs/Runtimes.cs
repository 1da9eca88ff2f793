// Stand-in for the Boo and UnityScript runtimes that compiled scripts call: RuntimeServices and the script Array.
using System;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }

        // numbers compare by value whatever their type, anything else by Equals
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs != null && rhs != null && IsNumber(lhs) && IsNumber(rhs))
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }

        static bool IsNumber(object o)
        {
            TypeCode c = Type.GetTypeCode(o.GetType());
            return c >= TypeCode.SByte && c <= TypeCode.Decimal;
        }
    }
}

namespace UnityScript.Lang
{
    public class Array
    {
        List<object> items = new List<object>();

        public int length { get { return items.Count; } }

        public object this[int index] { get { return items[index]; } set { items[index] = value; } }

        public void Add(object value) { items.Add(value); }
    }
}
