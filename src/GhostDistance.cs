/*
 * Shows each frame the horizontal gap from ghost to yak, rounded up to whole metres, in green when
 * the yak leads and red otherwise; the text stays hidden until OnGhostStarted enables it.
 */
using UnityEngine;

public class GhostDistance : MonoBehaviour {

	[SerializeField] GameObject Yak;
	[SerializeField] GameObject Ghost;

	tk2dTextMesh _textField;

	Color32 GREEN = new Color32(38, 210, 96, 255);
	Color32 RED   = new Color32(223, 41, 41, 255);

	void Awake () {
		_textField = GetComponent<tk2dTextMesh>();
		renderer.enabled = false;
	}

	void OnGhostStarted (bool active) {
		renderer.enabled = active;
	}

	void Update () {
		// Example: a gap of 2.3 shows "3M" in green, and a gap of -0.4 shows "0M" in red.
		int p = Mathf.CeilToInt(Yak.transform.position.x - Ghost.transform.position.x);
		_textField.text = p.ToString() + "M";

		if (p > 0) {
			if (_textField.color != GREEN) {
				_textField.color = GREEN;
			}
		}
		else { 
			if (_textField.color != RED) {
				_textField.color = RED;
			}
		}
	}
}
