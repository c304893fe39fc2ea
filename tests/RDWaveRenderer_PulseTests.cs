/*
 * Checks the pulse renderer through Program's harness: each test builds a fresh pulse with
 * CreatePulse and moves time with Frame. Time.time, RDWaveManager's fields and DOTween's running
 * list are static, so their values carry from one test into the next.
 */
using UnityEngine;
using Xunit;
using static Program;
using static RDWaveRenderer;

public class RDWaveRenderer_PulseTests
{
	readonly RDWaveRenderer_Pulse pulse = CreatePulse();

	Material material => pulse.shaderRenderer.sharedMaterial;

	[Fact]
	public void AwakeSetsKeywords()
	{
		Assert.False(material.IsKeywordEnabled("HEART") || material.IsKeywordEnabled("SHADOW"));
		Assert.True(CreatePulse(isHeart: true).shaderRenderer.sharedMaterial.IsKeywordEnabled("HEART"));
		Assert.True(CreatePulse(isShadow: true).shaderRenderer.sharedMaterial.IsKeywordEnabled("SHADOW"));
	}

	[Fact]
	public void UpdateVisualsSetsOnlyItsPulse()
	{
		pulse.ent.oneshotRowController.waveWidthMultiplier = 2;
		pulse.UpdateVisuals(0.5f, 0.25f, 1);
		pulse.UpdateVisuals(0.5f, 0.75f, 2);
		// Slot 1's width curve at t 0.5 gives 1.5, and the multiplier 2 makes that 3 in the y
		// component.
		Assert.Equal(new Vector4(0, 3, 0, 0), material.GetVector(sineWidthID));
		Assert.Equal(new Vector4(0, 1.25f, 0, 0), material.GetVector(triangleOffsetID));
		// waveTime's y takes the wavePos 0.25 passed for pulse 1.
		Assert.Equal(new Vector4(0, 0.25f, 0, 0), material.GetVector(waveTimeID));
	}

	[Fact]
	public void HeldWaveStepsOffset()
	{
		pulse.hold = true;
		// The clock is set before Frame, so it reads 1.3 once the frame has run.
		Time.time = 1.2f;
		Frame(pulse, 0.1f);
		pulse.UpdateVisuals(1, 0.5f);
		Assert.Equal(-0.75f, material.GetVector(triangleOffsetID).x);
		Assert.Equal(6, material.GetVector(triangleFrequencyID).x);
		Assert.Equal(0.5f, RDWaveManager.heldwave_t);
	}

	[Fact]
	public void FlashStartsTowardWhite()
	{
		pulse.waveColor = new Color(0, 0, 1, 1);
		pulse.flash = 0.5f;
		pulse.flashDuration = 1;
		// A zero-length frame redraws without moving time: half of flash 0.5 toward white turns
		// blue (0,0,1) into (0.5,0.5,1).
		Frame(pulse, 0);
		Assert.Equal(new Color(0.5f, 0.5f, 1, 1), material.GetColor(waveHighlightColorID));
		Frame(pulse, 1.1f);
		// After 1.1 s, past the 1-second duration, the flash duration reads 0.
		Assert.Equal(0, pulse.flashDuration);
	}

	[Fact]
	public void ResizeCanvasTakesScale()
	{
		pulse.transform.localScale = new Vector3(2, 3, 1);
		pulse.ResizeCanvas();
		// Canvas width and height come from localScale x and y.
		Assert.Equal((2f, 3f), (material.GetFloat(canvasWidthID), material.GetFloat(canvasHeightID)));
	}

	[Fact]
	public void ShadowFadeHides()
	{
		pulse.isShadow = true;
		pulse.ShadowFade(1);
		Frame(pulse, 0.5f);
		// With gc's linear ease, half of the one-second fade leaves alpha at 0.5.
		Assert.Equal(0.5f, material.GetColor(waveColorID).a);
		// Elapsed time reaches 1.1, past the duration, so Step kills the tween with completion and
		// its OnComplete runs.
		Frame(pulse, 0.6f);
		Assert.False(pulse.shaderRenderer.enabled);
		Assert.Equal(Color.clear, material.GetColor(waveColorID));
	}

	[Fact]
	public void PulseIndexOutsideFourThrows() => Assert.Throws<System.IndexOutOfRangeException>(() => pulse.SetWaveWidth(1, 4));
}
