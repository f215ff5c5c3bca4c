/*
 * Serialises the JSON in data, unindented, and compresses it into compressedData. Set data before
 * the job runs.
 */
using UnityEngine;
using SimpleJSON;

public class GhostCompressor : ThreadedJob
{
	public JSONObject data;
	
	public byte[] compressedData;
	
	protected override void ThreadFunction()
	{
		compressedData = Helpers.CompressString(data.Print(false));
	}
	
	protected override void OnFinished()
	{
		Debug.Log("Ghost Compression Has Completed!");	
	}
}
