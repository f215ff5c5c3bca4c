/*
 * Runs the Global, Friends and Offline switch buttons as a group. Each switch handler dispatches
 * its own signal and switches the other two off, and Start turns Global on. ForceOfflineMode
 * switches Offline on and disables the Global button.
 */
using UnityEngine;

public class RankSwitchController : MonoBehaviour
{
    [SerializeField]
    private SwitchButton GlobalRankButton;
    [SerializeField]
    private SwitchButton FriendsRankButton;
    [SerializeField]
    private SwitchButton OfflineRankButton;

    public Signal ON_GLOBAL_RANK_SWITCH = new Signal();
    public Signal ON_OFFLINE_RANK_SWITCH = new Signal();
    public Signal ON_FRIENDS_RANK_SWITCH = new Signal();

    /// <summary>
    /// True after the Offline handler runs and false again after the Global one; the Friends
    /// handler leaves it unchanged.
    /// </summary>
    private bool _isOffline = false;

    public string FriendSelectorTitle = string.Empty;
    public string FriendSelectorMessage = "Derp";
    public string FriendSelectorFilters = string.Empty;
    public string FriendSelectorData = "{}";
    public string FriendSelectorExcludeIds = string.Empty;
    public string FriendSelectorMax = string.Empty;

    void Awake()
    {
        GlobalRankButton.overrideGlobals = true;
        FriendsRankButton.overrideGlobals = true;

        GlobalRankButton.ON_SWITCHED.Add(gameObject, "OnGlobalSwitched");
        FriendsRankButton.ON_SWITCHED.Add(gameObject, "OnFriendsSwitched");
        OfflineRankButton.ON_SWITCHED.Add(gameObject, "OnOfflineSwitched");

    }

    void Start()
    {
        Debug.Log("GLOBAL SWITCH ON");
        GlobalRankButton.SwitchOn();
    }

    private void OnGlobalSwitched()
    {
        _isOffline = false;
        ON_GLOBAL_RANK_SWITCH.Dispatch();
        OfflineRankButton.SwitchOff();
        FriendsRankButton.SwitchOff();
    }

    private void OnOfflineSwitched()
    {
        _isOffline = true;
        ON_OFFLINE_RANK_SWITCH.Dispatch();
        FriendsRankButton.SwitchOff();
        GlobalRankButton.SwitchOff();
    }

    private void OnFriendsSwitched()
    {
        ON_FRIENDS_RANK_SWITCH.Dispatch();
        OfflineRankButton.SwitchOff();
        GlobalRankButton.SwitchOff();
    }

    /// <summary>
    /// Called by LeaderboardController when a rank or records fetch fails.
    /// </summary>
    public void ForceOfflineMode()
    {
        OfflineRankButton.SwitchOn();
        GlobalRankButton.Disable();
    }

    public bool IsOffline
    {
        get { return _isOffline; }
    }
}
