/*
 * Lists the causes of death, each pinned to an explicit integer from 0 to 2.
 */
using UnityEngine;


public enum Death { HitHead = 0, BoxCollision = 1, Deathpoint = 2 }
