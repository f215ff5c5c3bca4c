/// <summary>
/// Names music tracks, whose values follow declaration order from 0.
/// </summary>
public enum Music { Loop, Transition, Ending, Leaderboard_Loop, Ambient_Loop, Title_Loop, Disco_Loop }
