// Stand-in for Daikon Forge's tween components (Daikon Forge is not available here): play, stop and
// reset a start-to-end value over Length seconds of real time, applied to a named member of a target
// component.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum dfTweenLoopType { Once, Repeat, PingPong }

[Serializable]
public class dfComponentMemberInfo
{
	public Component Component;
	public string MemberName;

	// Writes the value to the public property or field of that name, converting through an implicit
	// operator when the member's type differs (e.g. Color to Color32).
	internal void SetValue(object value)
	{
		if (Component == null || string.IsNullOrEmpty(MemberName)) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
		Type type = Component.GetType();
		PropertyInfo p = type.GetProperty(MemberName, flags);
		if (p != null && p.CanWrite) { p.SetValue(Component, Convert(value, p.PropertyType)); return; }
		FieldInfo f = type.GetField(MemberName, flags);
		if (f != null) f.SetValue(Component, Convert(value, f.FieldType));
	}

	static object Convert(object value, Type to)
	{
		if (to.IsInstanceOfType(value)) return value;
		Type from = value.GetType();
		MethodInfo op = from.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(to.GetMethods(BindingFlags.Public | BindingFlags.Static))
			.FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == to && m.GetParameters()[0].ParameterType == from);
		return op != null ? op.Invoke(null, new[] { value }) : System.Convert.ChangeType(value, to);
	}
}

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public abstract bool IsPlaying { get; }
	public abstract void Play();
	public abstract void Stop();
	public abstract void Reset();
}

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	[SerializeField] protected dfComponentMemberInfo target;
	[SerializeField] protected T startValue;
	[SerializeField] protected T endValue;
	[SerializeField] protected float length = 1f;
	[SerializeField] protected dfTweenLoopType loopType;
	bool playing;
	float startTime;

	public dfComponentMemberInfo Target { get { return target; } set { target = value; } }
	public T StartValue { get { return startValue; } set { startValue = value; } }
	public T EndValue { get { return endValue; } set { endValue = value; } }
	public float Length { get { return length; } set { length = Mathf.Max(0f, value); } }
	public override bool IsPlaying { get { return playing; } }

	// Plays from the start value; an inactive or disabled tween does not start.
	public override void Play()
	{
		Stop();
		if (!isActiveAndEnabled) return;
		playing = true;
		startTime = Time.realtimeSinceStartup;
		Apply(startValue);
	}

	public override void Stop() { playing = false; }

	public override void Reset()
	{
		playing = false;
		Apply(startValue);
	}

	void OnDisable() { Stop(); }

	void Update()
	{
		if (!playing) return;
		float elapsed = Time.realtimeSinceStartup - startTime;
		if (elapsed >= length - 1e-5f && (loopType == dfTweenLoopType.Once || length <= 0f))
		{
			playing = false;
			Apply(endValue);
			return;
		}
		int cycle = (int)(elapsed / length);
		float t = (elapsed - cycle * length) / length;
		if (loopType == dfTweenLoopType.PingPong && cycle % 2 == 1) t = 1f - t;
		Apply(Evaluate(startValue, endValue, t));
	}

	void Apply(T value) { if (target != null) target.SetValue(value); }

	protected abstract T Evaluate(T start, T end, float t);
}

public class dfTweenColor : dfTweenComponent<Color>
{
	protected override Color Evaluate(Color start, Color end, float t) { return start + (end - start) * t; }
}

public class dfTweenFloat : dfTweenComponent<float>
{
	protected override float Evaluate(float start, float end, float t) { return start + (end - start) * t; }
}

public class dfTweenVector3 : dfTweenComponent<Vector3>
{
	protected override Vector3 Evaluate(Vector3 start, Vector3 end, float t) { return start + (end - start) * t; }
}
