// Working replacement for UnityScript's runtime (UnityScript.Lang): the JavaScript-style Array and
// the member access by reflection that converted UnityScript code calls. Only the called members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();

		public Array(params object[] values) { items.AddRange(values); }
		public static implicit operator Array(object[] values) { return new Array(values); }

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }
		public int Push(object value) { items.Add(value); return items.Count; }
		public int push(object value) { return Push(value); }
		public void Add(object value) { items.Add(value); }

		// removes howMany items at index and puts the given ones there
		public Array splice(int index, int howMany, params object[] values)
		{
			Array removed = new Array(items.GetRange(index, howMany).ToArray());
			items.RemoveRange(index, howMany);
			items.InsertRange(index, values);
			return removed;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name);
			if (p != null) return p.GetValue(target, null);
			return t.GetField(name).GetValue(target);
		}

		// writes changed value types back to the members they were read from
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes) change.Propagate();
		}

		public abstract class ValueTypeChange
		{
			public abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			object target, value;
			string member;
			public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
			public override void Propagate()
			{
				if (value != null && value.GetType().IsValueType) global::Boo.Lang.Runtime.RuntimeServices.SetProperty(target, member, value);
			}
		}
	}
}
