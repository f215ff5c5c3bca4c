/*
 * Shows the race lineup as a row of notches. Every update hides them all, puts the local player in
 * notch 0, then fills the following notches with the given opponent ids in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerNotchController : MonoBehaviour
{
    [SerializeField]
    private List<PlayerNotchView> notches = new List<PlayerNotchView>(5);

    private void Awake()
    {
        foreach (PlayerNotchView v in notches)
        {
            v.Disable();
        }
    }

    public void UpdateNotches(List<int> opponents)
    {
        foreach (PlayerNotchView v in notches)
        {
            v.Disable();
        }

        notches[0].Enable(PlayerModel.id);

        for (int i = 0; i < opponents.Count; i++)
        {
            // Opponent i takes notch i + 1; opponents beyond the last notch are not shown.
            if (i + 1 < notches.Count)
            {
                notches[i + 1].Enable(opponents[i]);
            }
        }
    }

    /// <summary>
    /// Shows only notch 0 and leaves the others as they are.
    /// </summary>
    public void AddSelf()
    {
        notches[0].Enable(PlayerModel.id);
    }
}
