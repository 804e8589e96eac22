// Stand-in for NGUI: EventDelegate, a callback or a named method of a MonoBehaviour, run by NGUI events.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback mCall;

	public EventDelegate(Callback call)
	{
		mCall = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (mCall != null)
		{
			mCall();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
			return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
	}

	/// <summary>
	/// Runs each non-null entry in list order; NGUI's version also removes entries marked one-shot
	/// after running them, a flag this stub lacks.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null)
				list[i].Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}
