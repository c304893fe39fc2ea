/*
 * Base for renderers that push wave settings into one shader material. It keeps shader property
 * IDs, per-pulse curves, and color, flash and shadow-alpha state. Subclasses supply the visuals,
 * color, hiding and fading. Awake must run first so that material holds shaderRenderer's shared
 * material; after that, each Update redraws only the color.
 */
using UnityEngine;

public abstract class RDWaveRenderer : MonoBehaviour
{
	public static readonly int sineWidthID = Shader.PropertyToID("_SineWidth"), sineHeightID = Shader.PropertyToID("_SineHeight"),
		triangleOffsetID = Shader.PropertyToID("_TriangleOffset"), triangleFrequencyID = Shader.PropertyToID("_TriangleFrequency"),
		triangleOffsetLockID = Shader.PropertyToID("_TriangleOffsetLock"), waveTimeID = Shader.PropertyToID("_WaveTime"),
		waveColorID = Shader.PropertyToID("_WaveColor"), waveHighlightColorID = Shader.PropertyToID("_WaveHighlightColor"),
		colorOverlayID = Shader.PropertyToID("_ColorOverlay"), canvasWidthID = Shader.PropertyToID("_CanvasWidth"),
		canvasHeightID = Shader.PropertyToID("_CanvasHeight");

	public Renderer shaderRenderer;
	protected Material material;

	public bool isShadow, hold;

	/// <summary>
	/// Indexed by pulseIndex 0 to 3; a slot never filled stays null, and GetWaveHeight on it fails.
	/// </summary>
	public RDWaveAnimation[] waveAnimations = new RDWaveAnimation[4];

	public RDRowEntity ent;
	public RDGameController gc;

	public Color waveColor = Color.white;

	public float shadowAlpha = 1, flash, flashDuration, flashTime;

	public virtual void Awake() => material = shaderRenderer.sharedMaterial;

	public void Update() => UpdateColor();

	public float GetWaveHeight(float t, int pulseIndex) => waveAnimations[pulseIndex].sineHeight.Evaluate(t);

	/// <summary>
	/// Only alpha is scaled: waveColor alpha 0.8 with shadowAlpha 0.5 gives 0.4, and rgb is
	/// unchanged.
	/// </summary>
	public Color GetColor() => waveColor with { a = waveColor.a * shadowAlpha };

	public abstract void UpdateVisuals(float t, float wavePos, int pulseIndex = 0);

	protected abstract void UpdateColor();

	public virtual void ResizeCanvas() { }

	public abstract void ShadowHide();

	public abstract void ShadowFade(float duration);
}
