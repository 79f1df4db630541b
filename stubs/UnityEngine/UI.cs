// Stand-in for Unity's UnityEngine.UI (Text, Toggle) and UnityEngine.Events (UnityEvent<T>).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.RemoveAll(c => c.Equals(call)); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Text here is a bare Component with no enabled flag, unlike Unity's Text, a MonoBehaviour.
	/// </summary>
	public class Text : Component
	{
		public string text = "";
	}

	public class Toggle : Component
	{
		public class ToggleEvent : Events.UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;

		/// <summary>A new value invokes onValueChanged.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (value == on) return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
