/*
 * Captures the player's position, rotation and animation state into a dictionary keyed by
 * playhead, with numbers rounded to two decimals, and can drop a range of keys when a run is
 * rewound. GhostController passes the returned dictionary itself to GhostService.SaveGhost, and
 * GhostView reads back the same Snapshot fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Snapshot {
	public float time;
	public float posX;
	public float posY;
	public float rotation;
	/// <summary>
	/// Default is the literal text "null", not a null reference.
	/// </summary>
	public string spineAnimation = "null";
	public float timeScale = 1;
	
	public Snapshot() {
		
	}
}

public class GhostRecorder : MonoBehaviour {

	#region Constants 
	const int DECIMAL_PLACE_LIMIT = 2;
	#endregion Constants

	#region Publics 
	#endregion Publics

	#region Protected / Private
	Dictionary<float, Snapshot> _recording = new Dictionary<float, Snapshot>();
	#endregion Protected / Private

	#region MonoBehaviour calls 
	#endregion MonoBehaviour calls 

	#region Private Methods
	public void RecordSnapShot(float playhead, Rigidbody2D YakBody, SpineController YakSpineController) {
		Snapshot shot    = new Snapshot();
		shot.time        =  playhead;
		shot.rotation    = RoundToDecimal(YakBody.transform.eulerAngles.z, DECIMAL_PLACE_LIMIT);
		shot.posX        = RoundToDecimal(YakBody.transform.position.x, DECIMAL_PLACE_LIMIT);
		shot.posY        = RoundToDecimal(YakBody.transform.position.y, DECIMAL_PLACE_LIMIT);
		shot.timeScale   = RoundToDecimal(YakSpineController.timeScale, DECIMAL_PLACE_LIMIT);
		shot.spineAnimation = YakSpineController.currentAnimation;
		// The first snapshot for a playhead is kept and later ones for it are ignored, so a
		// rewound range must be trimmed before it can be re-recorded.
		if (!_recording.ContainsKey(shot.time)) {
			_recording.Add(shot.time, shot);
		}
	}

	/// <summary>
	/// Removes keys newLength through oldLength - 1; int keys match because playheads are whole
	/// numbers. Trim(500, 320) removes 320 to 499, and nothing is removed when newLength is at
	/// least oldLength.
	/// </summary>
	public void Trim(int oldLength, int newLength) {
		for (int i = newLength; i < oldLength; i++) {
			if (_recording.ContainsKey(i)) {
				_recording.Remove(i);
			}
		}
	}

	float RoundToDecimal (float val, int dec) {
		// Math.Round on a double rounds midpoints to even by default; the float is widened to
		// double, rounded, then narrowed back.
		return (float)System.Math.Round(val, dec);
	}

	#endregion Private Methods

	#region Public Methods 

	public Dictionary<float, Snapshot> recording {
		get {
			return _recording;
		}
	}

	#endregion Public Methods
}
