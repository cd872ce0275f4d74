// Stand-in for LeanTween (the tweening library of Dented Pixel): the static API that starts, finds and cancels tweens.
// As in the library, a hidden "~LeanTween" GameObject carries this component; its Update advances every tween by
// Time.deltaTime on the engine's frame loop. It is made on first use and made again once destroyed (PlayerLoop.Reset
// destroys it, and the tweens of the old objects go with it). A tween whose object is destroyed stops without callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
	static LeanTween s_Instance;
	static int s_LastId;

	public static void init(int maxSimultaneousTweens) { Runner(); }

	static LeanTween Runner()
	{
		if (s_Instance == null)
		{
			s_Tweens.Clear();
			var go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<LeanTween>();
		}
		return s_Instance;
	}

	void Update()
	{
		if (s_Instance != this) return;
		float dt = Time.deltaTime;
		foreach (var tween in s_Tweens.ToArray())
		{
			if (!s_Tweens.Contains(tween)) continue;
			if (tween.m_HasTarget && tween.m_Target == null) { s_Tweens.Remove(tween); continue; }
			if (!tween.Advance(dt)) continue;
			s_Tweens.Remove(tween);
			if (tween.m_HasTarget && tween.m_Target == null) continue;
			if (tween.m_DestroyOnComplete && tween.m_HasTarget) Destroy(tween.m_Target);
			tween.CallOnComplete();
		}
	}

	void OnDestroy()
	{
		if (s_Instance != this) return;
		s_Tweens.Clear();
		s_Instance = null;
	}

	static LTDescr Push(GameObject target, float time, Func<Vector3> read, Action<Vector3> write, Vector3 to)
	{
		Runner();
		var tween = new LTDescr { m_Target = target, m_HasTarget = target != null, time = time, m_Read = read, m_Write = write, m_To = to, m_Id = ++s_LastId };
		s_Tweens.Add(tween);
		return tween;
	}

	// ---- moving, scaling and turning ----
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => t.position, v => t.position = v, to);
	}

	// Towards the place where the target transform stands when move is called.
	public static LTDescr move(GameObject gameObject, Transform to, float time)
	{
		return move(gameObject, to.position, time);
	}

	// Along a bezier path of groups of four points (see LTBezierPath).
	public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
	{
		var t = gameObject.transform;
		var path = new LTBezierPath(to);
		return Push(gameObject, time, () => Vector3.zero, v => t.position = path.point(v.x), Vector3.right);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time)
	{
		var t = gameObject.transform;
		var path = new LTBezierPath(to);
		return Push(gameObject, time, () => Vector3.zero, v => t.localPosition = path.point(v.x), Vector3.right);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => new Vector3(t.localPosition.x, 0f, 0f), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(to, 0f, 0f));
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => new Vector3(t.localPosition.y, 0f, 0f), v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z), new Vector3(to, 0f, 0f));
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => t.localScale, v => t.localScale = v, to);
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return scale(rectTrans.gameObject, to, time); }

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => new Vector3(t.localScale.x, 0f, 0f), v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z), new Vector3(to, 0f, 0f));
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		return Push(gameObject, time, () => new Vector3(t.localScale.y, 0f, 0f), v => t.localScale = new Vector3(t.localScale.x, v.x, t.localScale.z), new Vector3(to, 0f, 0f));
	}

	// Turns the shortest way round to the given world angle about y.
	public static LTDescr rotateY(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		var tween = Push(gameObject, time, () => new Vector3(t.eulerAngles.y, 0f, 0f), v => t.eulerAngles = new Vector3(t.eulerAngles.x, v.x, t.eulerAngles.z), new Vector3(to, 0f, 0f));
		tween.m_ToFrom = (from, end) => new Vector3(ClosestRot(from.x, end.x), 0f, 0f);
		return tween;
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		var t = gameObject.transform;
		var tween = Push(gameObject, time, () => t.localEulerAngles, v => t.localEulerAngles = v, to);
		tween.m_ToFrom = (from, end) => new Vector3(ClosestRot(from.x, end.x), ClosestRot(from.y, end.y), ClosestRot(from.z, end.z));
		return tween;
	}

	static float ClosestRot(float from, float to)
	{
		float minusWhole = 0f - (360f - to);
		float plusWhole = 360f + to;
		float toDiffAbs = Math.Abs(to - from);
		float minusDiff = Math.Abs(minusWhole - from);
		float plusDiff = Math.Abs(plusWhole - from);
		if (toDiffAbs < minusDiff && toDiffAbs < plusDiff) return to;
		return minusDiff < plusDiff ? minusWhole : plusWhole;
	}

	// ---- alpha ----
	// The alpha of the object's sprite or renderer colours, and of its children's.
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		var t = gameObject.transform;
		LTDescr tween = null;
		tween = Push(gameObject, time, () => new Vector3(RendererAlpha(t), 0f, 0f), v => SetRendererAlpha(t, v.x, tween.m_UseRecursion), new Vector3(to, 0f, 0f));
		return tween;
	}

	// The alpha of the UI image's colour, and (recursive, the default) of its children's images and texts.
	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		LTDescr tween = null;
		tween = Push(rectTrans.gameObject, time, () =>
		{
			var image = rectTrans.GetComponent<Image>();
			return new Vector3(image != null ? image.color.a : 1f, 0f, 0f);
		}, v =>
		{
			var image = rectTrans.GetComponent<Image>();
			if (image != null) image.color = WithAlpha(image.color, v.x);
			if (!tween.m_UseRecursion) return;
			foreach (Transform child in rectTrans) SetUIAlpha(child, v.x);
		}, new Vector3(to, 0f, 0f));
		return tween;
	}

	// The alpha of the UI text's colour, and of its children's texts.
	public static LTDescr alphaText(RectTransform rectTransform, float to, float time)
	{
		LTDescr tween = null;
		tween = Push(rectTransform.gameObject, time, () =>
		{
			var text = rectTransform.GetComponent<Text>();
			return new Vector3(text != null ? text.color.a : 1f, 0f, 0f);
		}, v => SetTextAlpha(rectTransform, v.x, tween.m_UseRecursion), new Vector3(to, 0f, 0f));
		return tween;
	}

	static Color WithAlpha(Color c, float a) { c.a = a; return c; }

	static float RendererAlpha(Transform t)
	{
		var sprite = t.GetComponent<SpriteRenderer>();
		if (sprite != null) return sprite.color.a;
		var renderer = t.GetComponent<Renderer>();
		if (renderer != null) return renderer.material.color.a;
		foreach (Transform child in t)
		{
			var r = child.GetComponent<Renderer>();
			if (r != null) return r.material.color.a;
		}
		return 1f;
	}

	static void SetRendererAlpha(Transform t, float a, bool recursive)
	{
		var sprite = t.GetComponent<SpriteRenderer>();
		if (sprite != null) sprite.color = WithAlpha(sprite.color, a);
		else
		{
			var renderer = t.GetComponent<Renderer>();
			if (renderer != null) renderer.material.color = WithAlpha(renderer.material.color, a);
		}
		if (!recursive) return;
		foreach (Transform child in t) SetRendererAlpha(child, a, true);
	}

	static void SetUIAlpha(Transform t, float a)
	{
		var image = t.GetComponent<Image>();
		if (image != null) image.color = WithAlpha(image.color, a);
		var text = t.GetComponent<Text>();
		if (text != null) text.color = WithAlpha(text.color, a);
		foreach (Transform child in t) SetUIAlpha(child, a);
	}

	static void SetTextAlpha(Transform t, float a, bool recursive)
	{
		var text = t.GetComponent<Text>();
		if (text != null) text.color = WithAlpha(text.color, a);
		if (!recursive) return;
		foreach (Transform child in t) SetTextAlpha(child, a, true);
	}

	// ---- values and calls ----
	// A number from one value to another, handed to the onUpdate callback.
	public static LTDescr value(float from, float to, float time) { return value(null, from, to, time); }

	// As value(from, to, time), bound to the object: cancelled with it, stopped when it is destroyed.
	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		var tween = Push(gameObject, time, null, null, new Vector3(to, 0f, 0f));
		tween.m_From = new Vector3(from, 0f, 0f);
		return tween;
	}

	// Calls the callback (as onComplete) once the time has passed.
	public static LTDescr delayedCall(float delayTime, Action callback) { return delayedCall(null, delayTime, callback); }

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback) { return Push(gameObject, delayTime, null, null, Vector3.zero).setOnComplete(callback); }

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action<object> callback) { return delayedCall(gameObject, delayTime, () => callback(null)); }

	public static LTSeq sequence() { Runner(); return new LTSeq(); }

	// ---- finding and cancelling ----
	public static bool isTweening(GameObject gameObject)
	{
		foreach (var tween in s_Tweens)
			if (tween.m_HasTarget && tween.m_Target == gameObject) return true;
		return false;
	}

	public static bool isTweening(int uniqueId) { return s_Tweens.Exists(t => t.m_Id == uniqueId); }

	public static void cancel(GameObject gameObject) { cancel(gameObject, false); }

	// Stops every tween of the object; with callOnComplete, their onComplete callbacks run.
	public static void cancel(GameObject gameObject, bool callOnComplete)
	{
		var target = gameObject.transform.gameObject;
		foreach (var tween in s_Tweens.ToArray())
		{
			if (!tween.m_HasTarget || tween.m_Target != target || !s_Tweens.Remove(tween)) continue;
			if (callOnComplete) tween.CallOnComplete();
		}
	}

	public static void cancel(int uniqueId) { s_Tweens.RemoveAll(t => t.m_Id == uniqueId); }

	// Stops the one tween of that id if it belongs to the object.
	public static void cancel(GameObject gameObject, int uniqueId, bool callOnComplete = false)
	{
		var target = gameObject.transform.gameObject;
		foreach (var tween in s_Tweens.ToArray())
		{
			if (tween.m_Id != uniqueId || !tween.m_HasTarget || tween.m_Target != target || !s_Tweens.Remove(tween)) continue;
			if (callOnComplete) tween.CallOnComplete();
		}
	}
}
