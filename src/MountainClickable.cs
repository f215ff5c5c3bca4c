/*
 * A level-select button for one mountain. A release selects it, tells every button to deselect
 * through a static signal shared by all instances, and raises its own ON_SELECTED. On Start, if it
 * is unlocked, it counts medals by comparing the player's record with the flag-bearer times;
 * setting locked shows the lock sprite, greys it out and clears the medals.
 */
using UnityEngine;

public class MountainClickable : Clickable
{
    [SerializeField] Mountain mountain;
    [SerializeField] World world;

    [SerializeField] tk2dSprite OnState;
    [SerializeField] tk2dSprite OffState;
    [SerializeField] tk2dSprite LockedSprite;
    [SerializeField] MedalController Medals;

    /// <summary>
    /// Because this signal is static, one dispatch reaches every MountainClickable that has
    /// started.
    /// </summary>
    private static Signal ON_CLICKED = new Signal(typeof(Mountain));
    public Signal ON_SELECTED = new Signal(typeof(MountainClickable));

    bool isLocked;
    /// <summary>
    /// Write-only: it switches which of the two state sprites renders, while _isSelected holds the
    /// readable copy.
    /// </summary>
    bool selected { set { OnState.renderer.enabled = value; OffState.renderer.enabled = !value; } }
    private bool _isSelected;

    void Start()
    {
        ON_RELEASE.Add(gameObject, "OnClicked");
        ON_CLICKED.Add(gameObject, "OnClickedGlobal");
        if (!isLocked)
            Medals.SetMedalStatus(GetMedalStatus());
    }

    private int GetMedalStatus()
    {
        float time = PlayerModel.GetRecord(mountain);

        // Zero means no record. Lower times are better and are checked against gold first, so a
        // time under silver but not under gold earns 2.
        if (time == 0f)
            return 0;
        if (time < FlagBearerModel.GetFlagBearerTime(mountain, Medal.Gold))
            return 3;
        else if (time < FlagBearerModel.GetFlagBearerTime(mountain, Medal.Silver))
            return 2;
        else if (time < FlagBearerModel.GetFlagBearerTime(mountain, Medal.Bronze))
            return 1;
        else
            return 0;
    }

    public void OnClicked()
    {
        if (isLocked)
            return;

        Sound.PlayFX(FX.Button_2);
        // This instance gets ON_CLICKED as well and deselects itself, so the flags must be set
        // after the dispatch to leave only this button selected.
        ON_CLICKED.Dispatch(this.mountain);
        ON_SELECTED.Dispatch(this);
        selected = true;
        _isSelected = true;
    }

    void OnClickedGlobal()
    {
        selected = false;
        _isSelected = false;
    }

    public bool locked
    {
        get { return isLocked; }
        set
        {
            isLocked = value;
            LockedSprite.renderer.enabled = value;
            if (value)
            {
                OffState.color = new Color(0.7f, 0.7f, 0.7f);
                Medals.SetMedalStatus(0);
            }
            else
            {
                OffState.color = new Color(255.0f, 255.0f, 255.0f);
            }
        }
    }

    public string MountainName
    {
        get { return mountain.ToString(); }
    }

    public int MountainID
    {
        get { return (int)mountain; }
    }

    public Mountain Mountain
    {
        get { return mountain; }
    }

    public World World
    {
        get { return world; }
    }

    public bool isSelected
    {
        get { return _isSelected; }
    }
}
