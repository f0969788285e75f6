// Stand-in for the runtime libraries of the engine's script languages (Boo.Lang and
// UnityScript.Lang): only the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }

        public static int UnboxInt32(object value)
        {
            return Convert.ToInt32(value);
        }
    }
}

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        List<object> items = new List<object>();

        public int length
        {
            get { return items.Count; }
        }

        public void Push(object value)
        {
            items.Add(value);
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value);
        }

        public static int parseInt(int value)
        {
            return value;
        }
    }
}
