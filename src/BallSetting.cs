/*
 * Maps a health band to a color. Bands past the end of BallColors reuse the last color, so band 7
 * with 5 colors returns BallColors[4].
 */
using UnityEngine;

public class BallSetting : SingletonOneScene<BallSetting>
{
	public Sprite[] BallSprites;

	public Color32[] BallColors;

	public Color32 ColorForHealth(int _levelHealth)
	{
		if (_levelHealth < BallColors.Length)
		{
			return BallColors[_levelHealth];
		}
		return BallColors[BallColors.Length - 1];
	}
}
