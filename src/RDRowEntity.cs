/// <summary>
/// Links a row to the oneshot controller whose multipliers renderers read.
/// </summary>
public class RDRowEntity
{
	public RDOneshotRowController oneshotRowController;
}
