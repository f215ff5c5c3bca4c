/*
 * Maps a Mountain value to a sprite name and swaps the tk2d sprite on this object to it.
 */
using UnityEngine;

public class IconSelector : MonoBehaviour 
{
    /// <summary>
    /// Awake fetches this with GetComponent, so SetIcon depends on the object having a tk2dSprite
    /// and on Awake having run.
    /// </summary>
    tk2dSprite Icon;

    void Awake()
    {
        Icon = GetComponent<tk2dSprite>();
    }

	public void SetIcon(Mountain m)
    {
        // A mountain with no case keeps this initial value, and SetSprite is still called with it.
        string newIcon = string.Empty;
        switch (m)
        {
            // These strings are used as they stand as sprite keys and must match the sprite
            // collection exactly.
            case Mountain.Tutorial: newIcon = "LS_m1_icon"; break;
            case Mountain.Eagle: newIcon = "LS_m3_icon"; break;
            case Mountain.Elk: newIcon = "LS_m4_icon"; break;
            case Mountain.Tiger: newIcon = "LS_m5_icon"; break;
            case Mountain.Dragon: newIcon = "LS_m6_icon"; break;
            case Mountain.Fox: newIcon = "levelselect_fox_icon"; break;
            case Mountain.Owl: newIcon = "levelselect_owl_icon"; break;
            case Mountain.Wolf: newIcon = "levelselect_wolf_icon"; break;
            case Mountain.Bear: newIcon = "levelselect_bear_icon"; break;

            case Mountain.Scarab: newIcon = "levelselect_scarab_icon"; break;
            case Mountain.Scorpion: newIcon = "levelselect_scorpion_icon"; break;
            case Mountain.Spider: newIcon = "levelselect_trantula_icon"; break;
            case Mountain.Jackal: newIcon = "levelselect_jackal_icon"; break;
            case Mountain.Gecko: newIcon = "levelselect_gecko_icon"; break;
            case Mountain.Snake: newIcon = "levelselect_snake_icon"; break;
            case Mountain.Raptor: newIcon = "levelselect_raptor_icon"; break;
            case Mountain.Rex: newIcon = "levelselect_rex_icon"; break;
        }
        Icon.SetSprite(newIcon);
    }
}
