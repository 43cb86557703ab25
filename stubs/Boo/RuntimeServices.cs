// Working replacement for Boo's runtime services (Boo.Lang.Runtime) that converted UnityScript
// code calls: unboxing and setting a member by name. Only the called members.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }

		public static void SetProperty(object target, string name, object value)
		{
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name);
			if (p != null) { p.SetValue(target, value, null); return; }
			t.GetField(name).SetValue(target, value);
		}
	}
}
