/*
 * Shows the first medals up to the unlocked count and hides the rest by toggling each sprite's
 * renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MedalController : MonoBehaviour 
{
    [SerializeField] private List<tk2dSprite> Medals = new List<tk2dSprite>(3);

	public void SetMedalStatus(int unlocked)
    {
        for (int i = 0; i < Medals.Count; i++)
        {
            // E.g. unlocked = 2 with three medals shows indices 0 and 1 and hides 2.
            if (unlocked > i)
                Medals[i].renderer.enabled = true;
            else
                Medals[i].renderer.enabled = false;
        }
    }
}
