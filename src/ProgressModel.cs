/*
 * Static session state: the current mountain, the world derived from it, and the best rank for
 * each mountain.
 */
using System;
using System.Collections.Generic;
public class ProgressModel 
{
	private static World _currentWorld;
	private static Mountain _currentMountain;

	public static Mountain GetNextMountain(){
		Array values = Enum.GetValues(typeof(Mountain));
		for(int i = 0; i < values.Length; i ++){
			if((Mountain)values.GetValue(i) == ProgressModel.CurrentMountain){
				// Returns the value that follows the current mountain in numeric order from
				// Enum.GetValues; if the current one is not found, the current mountain is
				// returned.
				return (Mountain)values.GetValue(i+1);
			}
		}

		return _currentMountain;
	}

	public static Mountain GetPreviousMountain(Mountain m){
		Array values = Enum.GetValues(typeof(Mountain));
		// Index 0 is never tested, so the first mountain, or an unknown one, returns itself.
		for(int i = values.Length-1; i > 0; i --){
			if((Mountain)values.GetValue(i) == m && i != 0){
				return (Mountain)values.GetValue(i-1);
			}
		}

		return m;
	}

	public static Dictionary<Mountain, int> Ranks = new Dictionary<Mountain, int>();	

	public static void Clear(){
		ProgressModel.CurrentMountain = Mountain.Tutorial;	
		ProgressModel.Ranks.Clear();
	}

	public static int GetRank(Mountain m){
		return Ranks.ContainsKey(m) ? Ranks[m] : -1;
	}

	public static void SetRank(Mountain m, int rank){
		if(Ranks.ContainsKey(m)){
			// Keeps the lowest rank seen; GetRank gives -1 when none is stored.
			if(rank < Ranks[m])
				Ranks[m] = rank;
		}
		else{
			Ranks[m] = rank;
		}
	}

	public static Mountain CurrentMountain{
		get{ return _currentMountain;}
		set{			
			_currentMountain = value;
			// The world index is one less than Helpers.GetFirstDigit of the mountain's integer
			// value, and it updates each time the mountain is set, including in Clear.
			int world = Helpers.GetFirstDigit((int)value)-1;
			_currentWorld = (World)world;
		}
	}
	
	public static World CurrentWorld{
		get{ return _currentWorld;}
	}
}
