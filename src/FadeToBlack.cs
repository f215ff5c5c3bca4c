/*
 * When the game completes, enables the renderer and collider and raises the sprite colour's alpha
 * from 0 by 0.014 per fixed step. Once alpha reaches 1 it changes to the GameComplete scene, and
 * _done keeps that change to a single call.
 */
using UnityEngine;
using Holoville.HOTween;

public class FadeToBlack : MonoBehaviour {

	public Color tweenColor = Color.black;
	MeshRenderer render;
	BoxCollider2D boxcollider;
	tk2dTiledSprite sprite;
	bool _fadeIn;
	bool _done;

	void Awake()
	{
		tweenColor.a = 0;
		sprite = GetComponent<tk2dTiledSprite>();
		boxcollider = GetComponent<BoxCollider2D>();
		render = GetComponent<MeshRenderer>();
		FinishPanelController.ON_GAME_COMPLETE.Add(this.gameObject, "OnGameComplete");
	}

	void OnGameComplete(int state)
	{
		FadeIn();
	}

	void FadeIn()
	{	
		render.enabled = true;
		boxcollider.enabled = true;
		Debug.Log("Fade In");
		_fadeIn = true;
	}

	void OnFadeComplete()
	{
		if(!_done)
			SceneManager.ChangeScene("GameComplete");

		_done = true;
	}
	void FixedUpdate () 
	{
		if(_fadeIn)
		{
			if(tweenColor.a < 1)
			{
				// 72 steps take alpha from 0 to about 1.008.
				tweenColor.a += 0.014f;
			}
			else
			{
				OnFadeComplete();
			}
		}

		sprite.color = tweenColor;
	}
}
