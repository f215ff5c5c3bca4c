/*
 * Tags which of five JSON value kinds a parsed value holds.
 */
using UnityEngine;

public enum Ferr_JSONType
{
	String, Number, Object, Array, Bool
}
