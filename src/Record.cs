/*
 * Read-only holder for a result's id, time, rank and an optional fbid that defaults to null; the
 * constructor always overwrites the initial rank of 1.
 */
using UnityEngine;

public class Record
{
	private float _time;
	private int _id;
	private string _fbid;
	private int _rank = 1;
	
	public Record (int id, float time, int rank, string fbid = null)
	{
		this._id = id;
		this._time = time;
		this._fbid = fbid;
		this._rank = rank;
	}

	public int rank{
		get {return this._rank;}
	}

	public float time{
		get{return this._time;}
	}

	public string fbid{
		get { return this._fbid;}
	}

	public int id{
		get{ return this._id;}
	}
};
