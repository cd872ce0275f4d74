// Stand-in for LeanTween: LTBezierPath, a path of cubic bezier curves given four points each, in LeanTween's order
// (start, control near the end, control near the start, end). point(ratio) walks the curves by their lengths.
using System;
using UnityEngine;

public class LTBezierPath
{
	public bool orientToPath2d;

	readonly Vector3[] m_Points;
	readonly float[] m_LengthRatio;

	public LTBezierPath(Vector3[] pts)
	{
		if (pts.Length < 4 || pts.Length % 4 != 0) throw new ArgumentException("LTBezierPath: the points must come in groups of four (start, end control, start control, end)");
		m_Points = pts;
		int count = pts.Length / 4;
		m_LengthRatio = new float[count];
		float total = 0f;
		for (int i = 0; i < count; i++)
		{
			float length = 0f;
			var previous = CurvePoint(i, 0f);
			for (int s = 1; s <= 20; s++)
			{
				var p = CurvePoint(i, s / 20f);
				length += (p - previous).magnitude;
				previous = p;
			}
			m_LengthRatio[i] = length;
			total += length;
		}
		for (int i = 0; i < count; i++) m_LengthRatio[i] = total > 0f ? m_LengthRatio[i] / total : 1f / count;
	}

	// The position at the given part (0 to 1) of the whole path.
	public Vector3 point(float ratio)
	{
		float start = 0f;
		for (int i = 0; i < m_LengthRatio.Length; i++)
		{
			float end = start + m_LengthRatio[i];
			if (ratio <= end && m_LengthRatio[i] > 0f) return CurvePoint(i, (ratio - start) / m_LengthRatio[i]);
			start = end;
		}
		return CurvePoint(m_LengthRatio.Length - 1, 1f);
	}

	Vector3 CurvePoint(int curve, float t)
	{
		t = Math.Max(0f, Math.Min(1f, t));
		var p0 = m_Points[curve * 4];
		var p1 = m_Points[curve * 4 + 2];
		var p2 = m_Points[curve * 4 + 1];
		var p3 = m_Points[curve * 4 + 3];
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}
