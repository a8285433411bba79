/*
 * Concrete subclasses of UnityEvent with one bool, string, float or int argument, marked
 * Serializable so they can be serialized and shown in the inspector.
 */
using System;
using UnityEngine.Events;

namespace CydaRex
{
	[Serializable]
	public class BoolEvent : UnityEvent<bool> { }
	[Serializable]
	public class StringEvent : UnityEvent<string> { }
	[Serializable]
	public class FloatEvent : UnityEvent<float> { }
	[Serializable]
	public class IntEvent : UnityEvent<int> { }
}
