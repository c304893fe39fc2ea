/*
 * Drives a pulse-wave shader material. Each frame, UpdateVisuals samples one pulse slot's
 * animation curves and writes each value into one component of a Vector4 material property, so
 * pulse indices 0 to 3 share one material. Held waves get a stepped scrolling triangle offset, a
 * lower frequency and an oscillating height. UpdateColor fades a flash highlight toward the wave
 * color. ShadowFade tweens shadowAlpha down to zero and then calls ShadowHide, which stops
 * rendering.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

public class RDWaveRenderer_Pulse : RDWaveRenderer
{
	public bool isHeart;

	public RDWaveAnimation currentAnim;

	/// <summary>
	/// Per-slot scale factors, indexed by pulseIndex and applied in UpdateVisuals.
	/// </summary>
	[System.NonSerialized]
	public float[] friendsWidthMultipliers = new float[] { 1, 1, 1, 1 };

	[System.NonSerialized]
	public float[] friendsHeightMultipliers = new float[] { 1, 1, 1, 1 };

	private LocalKeyword heartKeyword;

	private Tween shadowFadeTween;

	public override void Awake()
	{
		base.Awake();

		// Starts all four pulse heights at zero until UpdateVisuals writes them.
		material.SetVector(RDWaveRenderer.sineHeightID, Vector4.zero);

		heartKeyword = new LocalKeyword(material.shader, "HEART");
		material.SetKeyword(ref heartKeyword, isHeart);

		LocalKeyword isShadowKeyword = new LocalKeyword(material.shader, "SHADOW");
		material.SetKeyword(ref isShadowKeyword, isShadow);
	}

	public override void UpdateVisuals(float t, float wavePos, int pulseIndex = 0)
	{
		if (waveAnimations[pulseIndex] == null)
			return;

		var height = GetWaveHeight(t, pulseIndex);

		RDWaveAnimation anim = waveAnimations[pulseIndex];

		currentAnim = anim;

		if (pulseIndex == 0)
			RDWaveManager.heldwave_t = wavePos;

		// Steps time to multiples of 1/offsetFPS, so held waves scroll in frames. For example, FPS
		// 12 at time 1.30 gives floor(15.6)/12 = 1.25.
		float offsetFloored = Mathf.Floor(Time.time * RDWaveManager.heldwave_offsetFPS) / RDWaveManager.heldwave_offsetFPS;
		float triangleOffsetTimeSkip = hold ? -offsetFloored * RDWaveManager.heldwave_offsetSpeed : 1f;
		float triangleFrequencyMultiplier = hold ? 0.75f : 1f;
		// The sine is mapped to 0..1, so a held wave's yOffset ranges from vertOffset to
		// vertOffset + vertMult.
		float yOffset = hold ? (RDWaveManager.heldwave_vertOffset + ((Mathf.Sin(Time.time * RDWaveManager.heldwave_speed) + 1f) / 2 * RDWaveManager.heldwave_vertMult)) : 1f;
		yOffset *= friendsHeightMultipliers[pulseIndex];

		material.SetKeyword(ref heartKeyword, isHeart);

		SetWaveWidth(anim.sineWidth.Evaluate(t) * ent.oneshotRowController.waveWidthMultiplier * friendsWidthMultipliers[pulseIndex], pulseIndex);
		SetWaveHeight(height * ent.oneshotRowController.waveHeightMultiplier * yOffset, pulseIndex);
		SetTriangleOffset(anim.triangleOffset.Evaluate(t) + triangleOffsetTimeSkip, pulseIndex);
		SetTriangleFrequency(anim.triangleFrequency.Evaluate(t) * triangleFrequencyMultiplier, pulseIndex);

		SetTriangleOffsetLock(anim.triangleLock, pulseIndex);

		SetVectorComponent(RDWaveRenderer.waveTimeID, pulseIndex, wavePos);
	}

	/// <summary>
	/// Read-modify-write keeps the other slots' values. pulseIndex must be 0 to 3 for the Vector4
	/// indexer.
	/// </summary>
	void SetVectorComponent(int propertyID, int pulseIndex, float x)
	{
		Vector4 vec = material.GetVector(propertyID);
		vec[pulseIndex] = x;
		material.SetVector(propertyID, vec);
	}

	protected override void UpdateColor()
	{
		Color color = GetColor();

		if (flashDuration > 0 && material != null)
		{
			flashTime += Time.deltaTime;
			// Eases from 1 - flash up to 1 as flashTime moves from 0 to flashDuration. This takes
			// the highlight from near white to flashToColor.
			float t = DOVirtual.EasedValue(1f - flash, 1f, flashTime / flashDuration, Ease.InQuad);

			Color flashColor = material.GetColor(RDWaveRenderer.colorOverlayID);
			// The overlay's alpha decides how far the target moves from the wave color toward the
			// overlay color.
			Color flashToColor = Color.Lerp(color, flashColor, flashColor.a);

			Color highLightColor = Color.Lerp(Color.white, flashToColor, t);
			material.SetColor(RDWaveRenderer.waveHighlightColorID, highLightColor);

			// Resetting flashDuration ends the flash and leaves the last highlight color in place.
			if (flashTime > flashDuration)
			{
				flashDuration = 0;
			}
		}

		material.SetColor(waveColorID, color);
	}


	public override void ResizeCanvas()
	{
		base.ResizeCanvas();

		// Writes to sharedMaterial, so every renderer using that material sees these canvas sizes.
		var localPulseMaterial = shaderRenderer.sharedMaterial;
		Vector3 size = transform.localScale;
		localPulseMaterial.SetFloat(RDWaveRenderer.canvasWidthID, size.x);
		localPulseMaterial.SetFloat(RDWaveRenderer.canvasHeightID, size.y);
	}

	public override void ShadowHide()
	{
		if (isShadow && shadowFadeTween != null)
		{
			// Kill(false) skips OnComplete, so an in-flight fade does not call ShadowHide again.
			shadowFadeTween.Kill(false);
		}
		shaderRenderer.enabled = false;
		enabled = false;

		material.SetColor(RDWaveRenderer.waveColorID, Color.clear);
		material.SetColor(RDWaveRenderer.colorOverlayID, Color.clear);
	}

	public override void ShadowFade(float duration)
	{
		if (shadowFadeTween != null)
		{
			shadowFadeTween.Kill(false);
		}

		// Killing any earlier tween first means only one fade drives shadowAlpha at a time.
		shadowFadeTween = DOTween.To(() => shadowAlpha, x => shadowAlpha = x, 0, duration)
			.SetEase(gc.shadowFadeEase)
			.OnComplete(() =>
			{
				ShadowHide();
			});
	}

	#region Pulsations
	public void SetWaveWidth(float w, int pulseIndex = 0)
	{
		SetVectorComponent(RDWaveRenderer.sineWidthID, pulseIndex, w);
	}

	public void SetWaveHeight(float h, int pulseIndex = 0)
	{
		SetVectorComponent(RDWaveRenderer.sineHeightID, pulseIndex, h);
	}

	public void SetTriangleOffset(float x, int pulseIndex = 0)
	{
		SetVectorComponent(RDWaveRenderer.triangleOffsetID, pulseIndex, x);
	}

	public void SetTriangleFrequency(float f, int pulseIndex = 0)
	{
		SetVectorComponent(RDWaveRenderer.triangleFrequencyID, pulseIndex, f);
	}

	public void SetTriangleOffsetLock(float x, int pulseIndex = 0)
	{
		SetVectorComponent(RDWaveRenderer.triangleOffsetLockID, pulseIndex, x);
	}
	#endregion
}
