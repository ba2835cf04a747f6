/* What several test classes reach by reflection: a form's private field, and a button's Click
   handler run as a tap runs it. */
using System;
using System.Reflection;

namespace EasyMonitor.Tests
{
    internal static class Reflect
    {
        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)Field(o, name);
        }

        public static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
        }
    }
}
