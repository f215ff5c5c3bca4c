/*
 * Persistent singleton that loads scenes asynchronously. Around each load it signals listeners,
 * records the scene left, switches the music and moves its own object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
    private static SceneManager _instance;

    private string _requestedScene = string.Empty;

    public static Signal ON_SCENE_CHANGE = new Signal(typeof(string));

    public static Signal ON_ASYNC_SCENE_SELECT = new Signal(typeof(bool));

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // ChangeScene uses _instance, so an Awake must have run before any scene change.
        _instance = this;
    }

	#region Scene Load Methods

	private static string previousScene = string.Empty;
	
    public static void ChangeScene(string scene)
    {
		// Player data is saved only when leaving the "Play" scene.
		if(Application.loadedLevelName == "Play")
		{
			PlayerModel.SaveLocalData();		
		}
		previousScene = Application.loadedLevelName;
		
		// WaitForSeconds in LoadAsyncLevel counts scaled time, so a paused timeScale of 0 would
		// stall the load for good. It is reset to 1 first.
		Time.timeScale = 1.0f;
        _instance.StartCoroutine(_instance.LoadAsyncLevel(scene));
    }

    /// <summary>
    /// The steps run in order. Listeners are told a load has begun, then after one second unused
    /// assets are unloaded and the scene is loaded. Only then are listeners told it is done, and
    /// the music and the scene-change signal follow.
    /// </summary>
    public IEnumerator LoadAsyncLevel(string scene)
    {
        ON_ASYNC_SCENE_SELECT.Dispatch(true);

        yield return new WaitForSeconds(1);

        yield return Resources.UnloadUnusedAssets();

        yield return Application.LoadLevelAsync(scene);

        ON_ASYNC_SCENE_SELECT.Dispatch(false);

        CueMusic(scene);

        ON_SCENE_CHANGE.Dispatch(scene);

        // This object sits at z -40 in "Play" and at z -10 in every other scene.
        if(scene == "Play")
        {
            gameObject.transform.position = new Vector3(0,0,-40);
        }
        else
        {
            gameObject.transform.position = new Vector3(0,0,-10);
        }

    }
    #endregion

    public static string PreviousScene
    {
    	get{ return previousScene; }
    }

    #region Music
    private static void CueMusic(string scene)
    {
        if(scene == "Leaderboard")
        {
            Sound.PlayMusic(Music.Leaderboard_Loop, true);
        }
        else if(scene == "Play" || scene == "Stable")
        {
            Sound.StopAllMusic();
        }
        else
        {
            Sound.PlayMusic(Music.Ambient_Loop, true);
        }
    }

    #endregion
}
