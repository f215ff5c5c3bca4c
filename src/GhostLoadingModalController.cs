/*
 * Swaps a loading label's text when a load starts and again when it completes.
 */
using UnityEngine;

public class GhostLoadingModalController : MonoBehaviour {
	[SerializeField]
	tk2dTextMesh LoadingMessage;

	public void StartLoad () {
		LoadingMessage.text = "Feeding / Watering Yaks...";
	}

	public void OnLoadComplete () {
		LoadingMessage.text = "Herding Yaks...";
	}
}
