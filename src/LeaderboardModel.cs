using UnityEngine;

/// <summary>
/// Made once at boot by BootSequence; nothing else asks anything of it.
/// </summary>
public class LeaderboardModel
{
	public LeaderboardModel()
	{
	}
}
