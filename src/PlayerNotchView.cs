/*
 * Shows one racer's head in a lineup notch. Flag-bearer ids -1 to -3 are skinned at once from
 * FlagBearerModel; other ids are requested from PlayerService and shown when the matching player
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerNotchView : MonoBehaviour
{
    [SerializeField]
    private SkeletonAnimation SpineAnimation;
    [SerializeField]
    private SpineSkinController SpineSkin;

    private int _id;

    private bool _isEnabled;

    public void Disable()
    {
        _isEnabled = false;
        SpineAnimation.gameObject.renderer.enabled = false;
    }

    public void Enable(int id)
    {
        _isEnabled = true;
        _id = id;
        if (id != -1 && id != -2 && id != -3)
        {
            PlayerService.ON_PLAYER_FETCHED.Add(gameObject, "OnPlayerFetched");
            PlayerService.GetPlayer(id);
        }
        else
        {
            SpineAnimation.gameObject.renderer.enabled = true;
            SpineSkin.ApplySkin(FlagBearerModel.GetSkin(id, ProgressModel.CurrentWorld), SpineSkinController.SkinType.Head);
        }
    }

    private void OnPlayerFetched(PlayerObj p)
    {
        // Ignores responses for other ids and any that arrive after Disable or after Enable with a
        // different id, so a stale fetch cannot reveal the notch.
        if (p.id != _id || !_isEnabled)
        {
            return;
        }
        SpineAnimation.gameObject.renderer.enabled = true;
        SpineSkin.ApplySkin(p.skin, p.haircolor, p.skincolor, p.furcolor, p.bonecolor, SpineSkinController.SkinType.Head);
        PlayerService.ON_PLAYER_FETCHED.Remove(gameObject, "OnPlayerFetched");
    }
}
