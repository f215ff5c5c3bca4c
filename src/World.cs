/*
 * Names the four worlds with explicit values from 0 to 3, with Grass first.
 */
using UnityEngine;

public enum World { Grass = 0, Snow = 1, Sand = 2, Magma = 3 }
