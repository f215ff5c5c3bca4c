/*
 * Flashes the sprite on a death or a yak flip. Flash tweens FadeAlpha from 1 to 0 over FlashTime,
 * Update copies that value into the sprite color every frame, and the tween's completion hides the
 * sprite.
 */
using UnityEngine;
using System.Collections
;
using Holoville.HOTween;

public class ScreenFlash : MonoBehaviour {
	tk2dTiledSprite FlashSprite;
	Color FadeColor = new Color(1, 1, 1, 1);
	public float FadeAlpha = 1;
	[SerializeField]
	float FlashTime = 0.6f;



	void Awake(){
		FlashSprite = gameObject.GetComponent<tk2dTiledSprite>();
		GameController.ON_DEATH_SIGNAL.Add(gameObject, "OnDeath");
		YakController.ON_YAK_FLIPPED_SIGNAL.Add(gameObject, "Flash");
	}

	void OnDeath(Death d) {
		Flash();
	}

	void Flash() {
		// While a flash is showing, new triggers are ignored rather than restarting it.
		if (FlashSprite.renderer.enabled)
			return;

		FlashSprite.renderer.enabled = true;
		FadeAlpha = 1;
		HOTween.To(this, FlashTime,
           new TweenParms()
					.Prop("FadeAlpha", 0)
					.OnComplete(OnFadeComplete));
	}

	void OnFadeComplete () {
		FlashSprite.renderer.enabled = false;
	}
	
	void Update () {
		FadeColor.a = FadeAlpha;
		FlashSprite.color = FadeColor;
		
	}
}
