/// <summary>
/// Static held-wave tuning values and heldwave_t state, shared across all renderers.
/// </summary>
public static class RDWaveManager
{
	public static float heldwave_t, heldwave_offsetFPS = 12, heldwave_offsetSpeed = 1, heldwave_vertOffset = 0.5f, heldwave_vertMult = 0.5f, heldwave_speed = 4;
}
