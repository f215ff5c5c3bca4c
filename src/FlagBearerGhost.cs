/*
 * Pairs ghost data with the finish time that ghost reached.
 */
using UnityEngine;

public struct FlagBearerGhost
{
	public GhostData Data;
	public float FinishTime;
}
