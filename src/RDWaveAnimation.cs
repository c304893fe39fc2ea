/*
 * One pulse's shape curves, evaluated at time t, plus a triangle lock.
 */
using UnityEngine;

public class RDWaveAnimation
{
	public AnimationCurve sineHeight, sineWidth, triangleOffset, triangleFrequency;

	public float triangleLock;
}
