// The start: plays the engine's part for a pulse renderer.
using System;
using DG.Tweening;
using UnityEngine;
using static RDWaveRenderer;

public static class Program
{
	/// <summary>
	/// Builds a pulse the way the engine would. It gets a fresh material, row controller and game
	/// controller, then fills pulse slots 0 and 1 of the four-slot waveAnimations array, leaving 2
	/// and 3 null.
	/// </summary>
	public static RDWaveRenderer_Pulse CreatePulse(bool isHeart = false, bool isShadow = false)
	{
		var pulse = new RDWaveRenderer_Pulse
		{
			shaderRenderer = new Renderer { sharedMaterial = new() },
			ent = new RDRowEntity { oneshotRowController = new() },
			gc = new RDGameController(),
			isHeart = isHeart,
			isShadow = isShadow,
		};
		// Slot 1's height curve ends at 2 rather than 1, so the two pulses can be told apart.
		for (int pulseIndex = 0; pulseIndex < 2; pulseIndex++)
			pulse.waveAnimations[pulseIndex] = new RDWaveAnimation
			{
				sineHeight = AnimationCurve.Linear(0, 0, 1, 1 + pulseIndex),
				sineWidth = AnimationCurve.Linear(0, 1, 1, 2),
				triangleOffset = AnimationCurve.Linear(0, 0, 1, 0.5f),
				triangleFrequency = AnimationCurve.Linear(0, 4, 1, 8),
			};
		// Awake comes after the initializer because it reads shaderRenderer to take its material.
		pulse.Awake();
		return pulse;
	}

	/// <summary>
	/// Runs one engine frame in order: clock, then tweens, then Update. The color drawn therefore
	/// reflects tween values set this frame, and a disabled renderer is skipped.
	/// </summary>
	public static void Frame(RDWaveRenderer renderer, float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		DOTween.ManualUpdate(deltaTime, deltaTime);
		if (renderer.enabled)
			renderer.Update();
	}

	public static void Main()
	{
		RDWaveRenderer_Pulse pulse = CreatePulse(), shadow = CreatePulse(isShadow: true);
		Material material = pulse.shaderRenderer.sharedMaterial;
		pulse.waveColor = new(0.2f, 0.6f, 1, 1);
		pulse.flash = 0.8f;
		pulse.flashDuration = 0.5f;
		// Runs eight steps, t = 0 to 0.875; 0.125 is exact in binary, so the sum reaches exactly 1
		// and stops.
		for (float t = 0; t < 1; t += 0.125f)
		{
			pulse.hold = t >= 0.5f;
			pulse.UpdateVisuals(t, t, 0);
			pulse.UpdateVisuals(t, t, 1);
			Frame(pulse, 0.1f);
			Console.WriteLine($"t {t}: width {material.GetVector(sineWidthID)} height {material.GetVector(sineHeightID)} highlight {material.GetColor(waveHighlightColorID)}");
		}
		shadow.ShadowFade(0.5f);
		while (shadow.enabled)
		{
			Frame(shadow, 0.1f);
			Console.WriteLine($"shadow {shadow.shaderRenderer.sharedMaterial.GetColor(waveColorID)}");
		}
	}
}
