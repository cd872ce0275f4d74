// Stand-in for LeanTween: LTDescr, one tween and its fluent settings. LeanTween advances it each frame: first its
// delay runs out, then it reads its start value and calls onStart, then it moves from that value to its end value
// over its time along its ease (calling onUpdate), and at the end calls onComplete. Loops repeat or ping-pong.
using System;
using UnityEngine;

public class LTDescr
{
	public float delay;

	internal float time;
	internal float passed;
	internal GameObject m_Target;
	internal bool m_HasTarget;
	internal bool m_Started;
	internal int m_Id;
	// Reads the start value when the tween starts (null: the start value was given) and writes each new value.
	internal Func<Vector3> m_Read;
	internal Action<Vector3> m_Write;
	// Turns the end value into the one to move to, from the start value (the nearest way round for rotations).
	internal Func<Vector3, Vector3, Vector3> m_ToFrom;
	internal Vector3 m_From, m_To;
	internal bool m_UseRecursion = true;
	internal bool m_DestroyOnComplete;

	LeanTweenType m_Ease = LeanTweenType.linear;
	Vector3 m_Diff;
	float m_Direction = 1f;
	int m_LoopCount;
	bool m_Repeat, m_PingPong;
	Action m_OnStart, m_OnComplete;
	Action<float> m_OnUpdateFloat;

	public int id { get { return m_Id; } }

	public int uniqueId { get { return m_Id; } }

	public LTDescr setEase(LeanTweenType easeType) { m_Ease = easeType; return this; }

	public LTDescr setEaseOutCubic() { return setEase(LeanTweenType.easeOutCubic); }

	public LTDescr setEaseInCubic() { return setEase(LeanTweenType.easeInCubic); }

	public LTDescr setEaseInQuad() { return setEase(LeanTweenType.easeInQuad); }

	public LTDescr setEaseOutQuad() { return setEase(LeanTweenType.easeOutQuad); }

	public LTDescr setEaseOutSine() { return setEase(LeanTweenType.easeOutSine); }

	public LTDescr setEaseOutBounce() { return setEase(LeanTweenType.easeOutBounce); }

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }

	public LTDescr setOnStart(Action onStart) { m_OnStart = onStart; return this; }

	public LTDescr setOnUpdate(Action<float> onUpdate) { m_OnUpdateFloat = onUpdate; return this; }

	public LTDescr setOnComplete(Action onComplete) { m_OnComplete = onComplete; return this; }

	// The callback gets the onComplete parameter, which nothing here sets, so it gets null.
	public LTDescr setOnComplete(Action<object> onComplete) { m_OnComplete = () => onComplete(null); return this; }


	public LTDescr setDestroyOnComplete(bool doesDestroy) { m_DestroyOnComplete = doesDestroy; return this; }

	public LTDescr setRecursive(bool useRecursion) { m_UseRecursion = useRecursion; return this; }

	// The number of times it runs; -1 for ever.
	public LTDescr setRepeat(int repeat)
	{
		m_LoopCount = repeat;
		if (!m_PingPong && (repeat > 1 || repeat < 0)) m_Repeat = true;
		return this;
	}

	// To the end and back, for ever (or as many times as setRepeat said).
	public LTDescr setLoopPingPong()
	{
		m_PingPong = true;
		if (m_LoopCount == 0) m_LoopCount = -1;
		return this;
	}

	// To the end and back, the given number of times (-1: for ever).
	public LTDescr setLoopPingPong(int loops)
	{
		m_PingPong = true;
		m_LoopCount = loops == -1 ? loops : loops * 2;
		return this;
	}

	// Advances the tween by dt; true when it has ended.
	internal bool Advance(float dt)
	{
		if (delay > 0f)
		{
			delay -= dt;
			return false;
		}
		if (!m_Started)
		{
			m_Started = true;
			if (m_OnStart != null) m_OnStart();
			if (m_Read != null) m_From = m_Read();
			if (m_ToFrom != null) m_To = m_ToFrom(m_From, m_To);
			m_Diff = m_To - m_From;
		}
		passed += dt * m_Direction;
		passed = Math.Max(0f, Math.Min(time, passed));
		float ratio = time > 0f ? passed / time : 1f;
		var value = m_From + m_Diff * Ease(m_Ease, ratio);
		if (m_Write != null) m_Write(value);
		if (m_OnUpdateFloat != null) m_OnUpdateFloat(value.x);
		bool legDone = m_Direction > 0f ? passed >= time : passed <= 0f;
		if (!legDone) return false;
		m_LoopCount--;
		if (m_PingPong) m_Direction = -m_Direction;
		else passed = 0f;
		return m_LoopCount == 0 || (!m_PingPong && !m_Repeat);
	}

	internal void CallOnComplete() { if (m_OnComplete != null) m_OnComplete(); }

	// The part of the way done at the given part of the time, for each ease (Robert Penner's equations).
	static float Ease(LeanTweenType ease, float t)
	{
		const float back = 1.70158f;
		switch (ease)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1f - (float)Math.Pow(1f - t, 3);
			case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
			case LeanTweenType.easeInQuint: return (float)Math.Pow(t, 5);
			case LeanTweenType.easeOutQuint: return 1f - (float)Math.Pow(1f - t, 5);
			case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case LeanTweenType.easeInOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
			case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case LeanTweenType.easeOutBack: return 1f + (back + 1f) * (float)Math.Pow(t - 1f, 3) + back * (float)Math.Pow(t - 1f, 2);
			case LeanTweenType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}
