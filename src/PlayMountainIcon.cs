/*
 * Puts a mountain icon on every child sprite that can show it. The Current context shows the
 * current mountain, and Next shows the following one.
 */
using UnityEngine;

public class PlayMountainIcon : MonoBehaviour
{
	public enum Context{ Current, Next };

	tk2dSprite[] Icons;

	[SerializeField] Context context;

	void Awake()
	{
		Icons = GetComponentsInChildren<tk2dSprite>();

		// Rex shows the current mountain in both contexts, so GetNextMountain is not called while
		// the current mountain is Rex.
		if(context == Context.Current || ProgressModel.CurrentMountain == Mountain.Rex)
			SetIcon(ProgressModel.CurrentMountain);
		else
			SetIcon(ProgressModel.GetNextMountain());
	}

	public void SetIcon(Mountain m)
	{
		string spritename = string.Empty;

		switch(m)
		{
		case Mountain.Tutorial:
			spritename = "LS_m1_icon";
			break;
		case Mountain.Eagle:
			spritename = "LS_m3_icon";
			break;
		case Mountain.Elk:
			spritename = "LS_m4_icon";
			break;
		case Mountain.Tiger:
			spritename = "LS_m5_icon";
			break;
		case Mountain.Dragon:
			spritename = "LS_m6_icon";
			break;
		case Mountain.Fox:
			spritename = "levelselect_fox_icon";
			break;
		case Mountain.Owl:
			spritename = "levelselect_owl_icon";
			break;
		case Mountain.Wolf:
			spritename = "levelselect_wolf_icon";
			break;
		case Mountain.Bear:
			spritename = "levelselect_bear_icon";
			break;
		case Mountain.Scarab:
			spritename = "levelselect_scarab_icon";
			break;
		case Mountain.Scorpion:
			spritename = "levelselect_scorpion_icon";
			break;
		case Mountain.Spider:
			spritename = "levelselect_trantula_icon";
			break;
		case Mountain.Jackal:
			spritename = "levelselect_jackal_icon";
			break;
		case Mountain.Gecko:
			spritename = "levelselect_gecko_icon";
			break;
		case Mountain.Snake:
			spritename = "levelselect_snake_icon";
			break;
		case Mountain.Raptor:
			spritename = "levelselect_raptor_icon";
			break;
		case Mountain.Rex:
			spritename = "levelselect_rex_icon";
			break;
		}
		
		foreach(tk2dSprite s in Icons)
		{
			// Only sprites whose own collection returns an id other than 0 for the name are
			// switched. The other sprites keep their current sprite.
			if(s.Collection.GetSpriteIdByName(spritename) != 0)
				s.SetSprite(spritename);
		}
	}
}
