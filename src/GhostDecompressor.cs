/*
 * Decompresses compressedData into the uncompressedData string. Set compressedData before the job
 * runs, and read the result afterwards.
 */
using UnityEngine;
using SimpleJSON;

public class GhostDecompressor : ThreadedJob
{
	public byte[] compressedData;
	
	public string uncompressedData;
	
	
	protected override void ThreadFunction()
	{
		uncompressedData = Helpers.DecompressString(compressedData);
	}
	
	protected override void OnFinished()
	{
		Debug.Log("Ghost Compression Has Completed!");	
	}
}
