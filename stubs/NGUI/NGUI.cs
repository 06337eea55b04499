// Stand-in for NGUI (global namespace, as NGUI's own): widgets, buttons, focus, spring panel and tweens, plainly.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// 遥控器当前选中的物体
	public static GameObject selectedObject;

	/// <summary>
	/// This stub only checks that go exists; NGUI's Notify also requires the object to be active
	/// before it sends the message.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go) go.SendMessage(funcName, obj);
	}
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName;
	/// <summary>
	/// This stub does nothing here; in NGUI it resizes the sprite to the pixel size of its atlas
	/// sprite.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// 执行场景中连接到此按钮的方法
	public void OnClick()
	{
		foreach (EventDelegate d in onClick.ToArray())
			if (d.target && d.target.enabled) Engine.Call(d.target, d.methodName);
	}
}

public class UIInput : MonoBehaviour
{
	public bool isSelected;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

// 弹簧面板: 启用时把自身移向 target, 到达后自动停用
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 8f;

	void Update()
	{
		Vector3 d = target - transform.localPosition;
		float k = Math.Min(1f, strength * Time.deltaTime);
		transform.localPosition = d.magnitude < 1f ? target : transform.localPosition + d * k;
		if (d.magnitude < 1f) enabled = false;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	float m_time;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tw = go.GetComponent<T>() ?? go.AddComponent<T>();
		tw.duration = duration;
		tw.m_time = 0f;
		tw.enabled = true;
		tw.Capture();
		return tw;
	}

	void Update()
	{
		m_time += Time.deltaTime;
		float f = duration <= 0f ? 1f : Math.Min(1f, m_time / duration);
		Apply(f);
		if (f >= 1f) enabled = false;
	}

	protected abstract void Capture();
	protected abstract void Apply(float f);
}

public class TweenColor : UITweener
{
	public Color from, to;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tw = Begin<TweenColor>(go, duration);
		tw.to = color;
		return tw;
	}

	protected override void Capture() { UIWidget w = GetComponent<UIWidget>(); from = w ? w.color : Color.white; }

	protected override void Apply(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.to = scale;
		return tw;
	}

	protected override void Capture() { from = transform.localScale; }
	protected override void Apply(float f) { transform.localScale = from + (to - from) * f; }
}
