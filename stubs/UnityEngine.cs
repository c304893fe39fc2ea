// Stands in for the Unity engine: only the members this project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		public bool enabled = true;
		public Transform transform = new();
	}

	public class Transform
	{
		public Vector3 localScale = new(1, 1, 1);
	}

	public record struct Vector3(float x, float y, float z);

	public record struct Vector4(float x, float y, float z, float w)
	{
		public static readonly Vector4 zero;
		public float this[int index] { set => _ = index switch { 0 => x = value, 1 => y = value, 2 => z = value, 3 => w = value, _ => throw new IndexOutOfRangeException() }; }
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new(1, 1, 1, 1);
		public static Color clear => default;
		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Floor(float f) => MathF.Floor(f);
		public static float Sin(float f) => MathF.Sin(f);
	}

	public static class Time
	{
		/// <summary>
		/// Here these are plain fields that only the caller advances; Unity advances them itself
		/// and allows no setting.
		/// </summary>
		public static float time, deltaTime;
	}

	public class Shader
	{
		/// <summary>
		/// This stub's IDs are string hash codes, which two names can share; Unity gives each name
		/// its own ID.
		/// </summary>
		public static int PropertyToID(string name) => name.GetHashCode();
	}

	public class Material
	{
		public Shader shader = new();
		readonly Dictionary<object, object> values = new();
		T Get<T>(object key) => values.TryGetValue(key, out object value) ? (T)value : default;
		public Vector4 GetVector(int nameID) => Get<Vector4>(nameID);
		public void SetVector(int nameID, Vector4 value) => values[nameID] = value;
		public Color GetColor(int nameID) => Get<Color>(nameID);
		public void SetColor(int nameID, Color value) => values[nameID] = value;
		public float GetFloat(int nameID) => Get<float>(nameID);
		public void SetFloat(int nameID, float value) => values[nameID] = value;
		public bool IsKeywordEnabled(string keyword) => Get<bool>(keyword);
		public void SetKeyword(ref Rendering.LocalKeyword keyword, bool value) => values[keyword.name] = value;
	}

	public class Renderer
	{
		public Material sharedMaterial;
		public bool enabled = true;
	}

	public class AnimationCurve
	{
		Func<float, float> curve;
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new() { curve = time => valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1) };
		public float Evaluate(float time) => curve(time);
	}
}

namespace UnityEngine.Rendering
{
	public record struct LocalKeyword(Shader shader, string name);
}
