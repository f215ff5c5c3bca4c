using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Small shared helpers: ghost text compression, time stamps and number and hierarchy utilities.
/// </summary>
public static class Helpers
{
	/// <summary>
	/// UTF-8 text compressed to .lzma bytes.
	/// </summary>
	public static byte[] CompressString(string text)
	{
		return LZMAtools.CompressByteArrayToLZMAByteArray(Encoding.UTF8.GetBytes(text));
	}

	/// <summary>
	/// .lzma bytes back to the UTF-8 text CompressString was given.
	/// </summary>
	public static string DecompressString(byte[] data)
	{
		return Encoding.UTF8.GetString(LZMAtools.DecompressLZMAByteArrayToByteArray(data));
	}

	/// <summary>
	/// The older text form of a compressed ghost: the .lzma bytes written out as base64 text.
	/// </summary>
	public static string DecompressStringOld(string text)
	{
		return DecompressString(Convert.FromBase64String(text));
	}

	/// <summary>
	/// mm:ss:hh, the same form the race Timer shows; 75.456 gives 01:15:45.
	/// </summary>
	public static string FormatTimeStamp(float time)
	{
		int minutes = Mathf.FloorToInt(time / 60);
		int seconds = Mathf.FloorToInt(time % 60);
		int hundredths = Mathf.FloorToInt((time * 100) % 100);
		return minutes.ToString("D2") + ":" + seconds.ToString("D2") + ":" + hundredths.ToString("D2");
	}

	/// <summary>
	/// Searches every descendant, depth first, and returns the first object with that name, or null.
	/// </summary>
	public static GameObject GetChildGameObjectByName(GameObject parent, string name)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.gameObject.name == name)
				return child.gameObject;

			GameObject found = GetChildGameObjectByName(child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// The most significant decimal digit; 23 gives 2.
	/// </summary>
	public static int GetFirstDigit(int value)
	{
		value = Mathf.Abs(value);
		while (value >= 10)
			value /= 10;
		return value;
	}

	/// <summary>
	/// Maps value linearly from [from1, to1] onto [from2, to2], without clamping.
	/// </summary>
	public static float Remap(float value, float from1, float to1, float from2, float to2)
	{
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}

	/// <summary>
	/// Rounds to the given number of decimal places.
	/// </summary>
	public static float Round(float value, int digits)
	{
		return (float)Math.Round(value, digits);
	}
}
