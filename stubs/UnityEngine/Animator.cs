// Stand-in for Unity's Animator. Clips are art, so the host supplies them in the plainest form: a
// clip is started by a trigger (or a bool set true), has a state name, a tag, a length and events
// (method names sent with SendMessage at set times); at its end the default state returns.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string state, tag;
		internal AnimatorStateInfo(string state, string tag) { this.state = state; this.tag = tag; }
		public bool IsName(string name) { return state == name; }
		public bool IsTag(string tag) { return this.tag == tag; }
	}

	public class Animator : Behaviour
	{
		public class Clip
		{
			public string Trigger, State, Tag = "";
			public float Length = 1;
			public Dictionary<float, string> Events = new Dictionary<float, string>();
		}

		public string DefaultState = "Idle";
		public List<Clip> Clips = new List<Clip>();
		Clip current;
		float clipTime;
		bool fresh;

		public void SetTrigger(string name) { Play(name); }
		public void SetBool(string name, bool value) { if (value) Play(name); }
		// Integer parameters only pick among clips of one trigger in Unity; the host gives one clip.
		public void SetInteger(string name, int value) { }

		void Play(string trigger)
		{
			Clip clip = Clips.Find(c => c.Trigger == trigger);
			if (clip == null) return;
			current = clip;
			clipTime = 0;
			fresh = true;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return current == null ? new AnimatorStateInfo(DefaultState, "") : new AnimatorStateInfo(current.State, current.Tag);
		}

		internal void Advance(float dt)
		{
			Clip clip = current;
			if (clip == null) return;
			float from = clipTime;
			clipTime += dt;
			foreach (KeyValuePair<float, string> e in clip.Events)
			{
				if ((fresh ? e.Key < from : e.Key <= from) || e.Key > clipTime) continue;
				gameObject.SendMessage(e.Value);
				if (current != clip) return;
			}
			fresh = false;
			if (clipTime >= clip.Length) current = null;
		}
	}
}
