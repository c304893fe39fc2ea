/*
 * Keeps one DOTween ease setting, which stays linear until changed.
 */
using DG.Tweening;

public class RDGameController
{
	public Ease shadowFadeEase = Ease.Linear;
}
