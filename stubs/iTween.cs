// Stand-in for the iTween plug-in (a tween library), written from the game's calls: each call adds a
// tween component that animates the object over the following frames and removes itself when done.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad }
	enum Kind { Move, Rotate, PunchPosition, PunchRotation }

	Kind m_kind;
	Vector3 m_from, m_to;
	float m_delay, m_time = 1f, m_elapsed;
	bool m_local, m_begun;
	/// <summary>
	/// A tween without an easetype runs linearly here, unlike iTween, whose default ease is
	/// easeOutExpo.
	/// </summary>
	EaseType m_ease = EaseType.linear;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, Kind.Move, args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Add(target, Kind.Rotate, Hash("rotation", rotation, "time", time)); }
	public static void PunchPosition(GameObject target, Hashtable args) { Add(target, Kind.PunchPosition, args); }
	public static void PunchRotation(GameObject target, Hashtable args) { Add(target, Kind.PunchRotation, args); }

	static void Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		object value = args["position"] ?? args["rotation"] ?? args["amount"];
		tween.m_to = value != null ? (Vector3)value : Vector3.zero;
		if (args.ContainsKey("time")) tween.m_time = (float)args["time"];
		if (args.ContainsKey("delay")) tween.m_delay = (float)args["delay"];
		if (args.ContainsKey("islocal")) tween.m_local = (bool)args["islocal"];
		if (args.ContainsKey("easetype")) tween.m_ease = (EaseType)args["easetype"];
	}

	Vector3 Position { get { return m_local ? transform.localPosition : transform.position; } set { if (m_local) transform.localPosition = value; else transform.position = value; } }
	Quaternion Rotation { get { return m_local ? transform.localRotation : transform.rotation; } set { if (m_local) transform.localRotation = value; else transform.rotation = value; } }

	void Update()
	{
		m_elapsed += Time.deltaTime;
		if (m_elapsed < m_delay) return;
		if (!m_begun)
		{
			m_begun = true;
			m_from = m_kind == Kind.Move || m_kind == Kind.PunchPosition ? Position : Rotation.eulerAngles;
		}
		float t = Mathf.Clamp((m_elapsed - m_delay) / m_time, 0f, 1f);
		float eased = m_ease == EaseType.easeInQuad ? t * t : t;
		// A punch shakes back and forth, fading out, and settles where it started.
		float punch = System.MathF.Sin(t * Mathf.PI * 4f) * (1f - t);
		switch (m_kind)
		{
			case Kind.Move: Position = Vector3.Lerp(m_from, m_to, eased); break;
			case Kind.Rotate: Rotation = Quaternion.Euler(LerpAngles(m_from, m_to, eased)); break;
			case Kind.PunchPosition: Position = m_from + m_to * punch; break;
			case Kind.PunchRotation: Rotation = Quaternion.Euler(m_from + m_to * punch); break;
		}
		if (t >= 1f) Destroy(this);
	}

	// Each angle turns the short way round.
	static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
	{
		Vector3 d = b - a;
		return a + new Vector3(Short(d.x), Short(d.y), Short(d.z)) * t;
	}
	static float Short(float delta) { delta = ((delta % 360f) + 540f) % 360f - 180f; return delta; }
}
