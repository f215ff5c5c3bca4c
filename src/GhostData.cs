/*
 * Pairs a rider id with that rider's snapshots, keyed by playhead, exactly as the caller supplies
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostData{
	int _id;
	Dictionary<float, Snapshot> _data;

	public GhostData (int ID, Dictionary<float, Snapshot> Data) {
		_id      = ID;
		_data    = Data;
	}

	public int id {
		get {
			return _id;
		}
	}

	public Dictionary<float, Snapshot> data {
		get {
			return _data;
		}
	}

}
