/// <summary>
/// Row-wide factors for wave width and height; 1 leaves them unchanged.
/// </summary>
public class RDOneshotRowController
{
	public float waveWidthMultiplier = 1, waveHeightMultiplier = 1;
}
