/*
 * Turns a table of key-to-data strings into flag bearer ghosts, filed by mountain and medal in the
 * static FlagBearers map.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FlagBearerLoader : ThreadedJob
{
	public Dictionary<string, string> inData;
	
	public static Dictionary<Mountain, Dictionary<Medal,GhostData>> FlagBearers = new Dictionary<Mountain, Dictionary<Medal,GhostData>>();
	
	protected override void ThreadFunction()
	{
		// Each key must look like "Mountain_Medal". Both halves are parsed case-insensitively
		// against the enums, and a name that does not parse makes Enum.Parse throw.
		foreach(string s in inData.Keys){
			
			string[] splitKey = s.Split('_');
			
			Mountain mountain = (Mountain)Enum.Parse(typeof(Mountain),splitKey[0],true);
			Medal medal = (Medal)Enum.Parse(typeof(Medal), splitKey[1],true);
			Dictionary<float,Snapshot> flagBearerData = GhostService.ProcessUncompressedData(inData[s]);
			
			if(!FlagBearers.ContainsKey(mountain)){
				FlagBearers.Add(mountain, new Dictionary<Medal, GhostData>());
			}
				// Flag bearers get negative ids: Bronze is -3, Silver -2 and Gold -1. Any other
				// medal keeps 0.
				int id = 0;
				if(medal == Medal.Bronze){
					id = -3;
				}else if(medal == Medal.Silver){
					id = -2;
				}else if(medal == Medal.Gold){
					id = -1;
				}
			
				// A second key with the same mountain and medal makes Dictionary.Add throw.
				FlagBearers[mountain].Add(medal, new GhostData(id, flagBearerData));
		}
		
		
	}
	
	protected override void OnFinished()
	{
		Debug.Log("Flag Bearers Have Loaded");	
	}
}
