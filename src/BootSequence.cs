/*
 * Boots the app once per run. It caps the frame rate, chooses the texture resolution by device and
 * creates the services and models. It then keeps this object alive across scene loads, spawns the
 * scene manager and loads the "Stable" level.
 */
using UnityEngine;

public class BootSequence : MonoBehaviour {

	[SerializeField]
	private SceneManager sm;

	/// <summary>
	/// Static, so the guard outlives scene reloads; any later BootSequence only reapplies the frame
	/// settings.
	/// </summary>
	private static bool _hasBooted = false;
	
	private	enum Scene{
		Bank,
		Market,
		Profile,
		DemoBoot
	}

	[SerializeField]
	private Scene InitialScene;
	
	private void Start () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		// Frame settings are applied before this check, so a second copy still sets them before
		// returning.
		if(_hasBooted){
			return;
		}
		DontDestroyOnLoad(gameObject);
		Time.timeScale = 1;
		SelectTextures();
		InitServices();
		InitModels();
		Boot();
	}

	private void SelectTextures(){
		if( iPhone.generation == iPhoneGeneration.iPad3Gen ||
		   iPhone.generation == iPhoneGeneration.iPad4Gen ||
		   iPhone.generation == iPhoneGeneration.iPadAir1 ||
		   iPhone.generation == iPhoneGeneration.iPadMini2Gen ||
		   iPhone.generation == iPhoneGeneration.iPadUnknown ||
		   iPhone.generation == iPhoneGeneration.iPhone5 ||
		   iPhone.generation == iPhoneGeneration.iPhone5S ||
		   iPhone.generation == iPhoneGeneration.iPhone5C ||
		   iPhone.generation == iPhoneGeneration.iPhone6 ||
		   iPhone.generation == iPhoneGeneration.iPhone6Plus ||
		   iPhone.generation == iPhoneGeneration.iPhoneUnknown){
			// Devices named in this list use the "2x" tk2d asset platform; any other generation
			// falls through to "1x".
			tk2dSystem.CurrentPlatform = "2x";
		}else{
			tk2dSystem.CurrentPlatform = "1x";
		}
	}

	private void InitServices(){
		new GhostService(); /*	instantiate only once	*/
		new PlayerService();
	}
	
	private void InitModels(){
		new MarketModel();
		new LeaderboardModel();
		new CustomiseModel();
		new GameModel();
		new FlagBearerModel();
	}

	private void Boot(){		
		// The flag is set before the level loads, so a BootSequence placed in the loaded scene
		// returns early.
		_hasBooted = true;
		Instantiate(sm);
		Application.LoadLevel("Stable");
	}
}
