/*
 * Builds the mountain leaderboard. Online, it fetches the player's rank, then the records around
 * the player's time, and lays them out as pooled LeaderboardItemView rows. In offline mode it
 * shows the three flag-bearer medal times with the player's record instead. Each fill preselects
 * up to four rows ranked just above the player as ghost opponents and scrolls toward the player.
 * playersRacing holds the race roster and is mirrored into PlayerNotchController and GhostService
 * on every change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class LeaderboardController : MonoBehaviour
{

    [SerializeField]
    private LeaderboardItemView LeaderboardItem;
    [SerializeField]
    private float ItemPadding = 20f;

    /// <summary>
    /// Rows on screen, keyed by record id; Dictionary.Add throws if an id repeats before ClearItems
    /// runs.
    /// </summary>
    private Dictionary<int, LeaderboardItemView> items = new Dictionary<int, LeaderboardItemView>();
    /// <summary>
    /// Opponent ids chosen for the race in selection order, oldest first, capped at four by
    /// OnPlayerSelected.
    /// </summary>
    private List<int> playersRacing = new List<int>();

    private List<Record> emptyRecords = new List<Record>();

    [SerializeField]
    private GameObject ContentContainer;

    [SerializeField]
    private PlayerNotchController NotchController;

    [SerializeField]
    private tk2dUIScrollableArea ScrollArea;

    [SerializeField]
    private ScrollerController ScrollControl;

    [SerializeField]
    private ClickButton RaceButton;

    [SerializeField]
    private ClickButton BackButton;

    [SerializeField]
    private LeaderboardModalController ModalController;

    [SerializeField]
    private tk2dTextMesh MountainText;

    [SerializeField]
    private IconSelector MountainIcon;

    [SerializeField]
    private RankSwitchController RankController;

    [SerializeField]
    private GhostLoadingModalController LoadingModalController;

    private int PlayerRank = -1;

    private float PlayerYPos;

    private float ContentHeight;

    public float YPadding = 50f;

    public float ItemHeight = 93f;

    /// <summary>
    /// 1-based row of the player in the last fill. It is static so it survives scene reloads, and 0
    /// means no row is stored.
    /// </summary>
    private static float PlayerPosition = 0;

    private static float NewPosition = 0;

    private bool PositionSet = false;

    private List<Record> _records = new List<Record>();

    /// <summary>
    /// Gold -1, silver -2, bronze -3: the flag-bearer ids shown in the notches in offline mode.
    /// </summary>
    private List<int> flagBearerIds = new List<int>();

    private bool _isOffline = false;

    private void Awake()
    {
        GhostService.ClearRacers();

        flagBearerIds.Add(-1);
        flagBearerIds.Add(-2);
        flagBearerIds.Add(-3);

        ObjectPool.CreatePool<LeaderboardItemView>(LeaderboardItem);

        RaceButton.ON_CLICK.Add(gameObject, "OnRace");
        BackButton.ON_CLICK.Add(gameObject, "OnBack");

        ModalController.ON_CLOSE.Add(gameObject, "OnModalClosed");

        RankController.ON_FRIENDS_RANK_SWITCH.Add(gameObject, "OnFriendsSwitched");
        RankController.ON_GLOBAL_RANK_SWITCH.Add(gameObject, "OnGlobalSwitched");
        RankController.ON_OFFLINE_RANK_SWITCH.Add(gameObject, "OnOfflineSwitched");

        LeaderboardService.ON_RECORDS_FETCHED.Add(gameObject, "OnRecordsFetched");
        LeaderboardService.ON_RECORDS_FETCH_FAIL.Add(gameObject, "OnRecordsFetchFail");
        LeaderboardService.ON_RANK_FETCH_FAIL.Add(gameObject, "OnRecordsFetchFail");
        LeaderboardService.ON_RANK_FETCHED.Add(gameObject, "OnRankFetched");

        // Arriving from MountainSelect discards the stored row, so SetPlayerPosition computes no
        // movement on the next fill.
        if (SceneManager.PreviousScene == "MountainSelect")
        {
            PlayerPosition = 0f;
            NewPosition = 0f;
        }

    }

    private void Start()
    {

        ModalController.IsEnabled = false;

        string MtnText = (ProgressModel.CurrentMountain == Mountain.Tutorial) ? string.Empty : " Mountain";

        MountainText.text = ProgressModel.CurrentMountain.ToString() + MtnText;

        MountainIcon.SetIcon(ProgressModel.CurrentMountain);

    }

    /// <summary>
    /// When entering from Play with a stored row, records how many rows the player climbed before
    /// storing the new row. Example: stored 12 and new 9 gives NewPosition 3; new 14 gives -2.
    /// </summary>
    private float SetPlayerPosition {

        set
        {
            if (SceneManager.PreviousScene == "Play" && PlayerPosition != 0f)
            {
                NewPosition = PlayerPosition - value;
            }
            PlayerPosition = value;
        }

    }

    private void OnDestroy()
    {
        LeaderboardService.ON_RECORDS_FETCHED.Remove(gameObject, "OnRecordsFetched");
        LeaderboardService.ON_RECORDS_FETCH_FAIL.Remove(gameObject, "OnRecordsFetchFail");
        LeaderboardService.ON_RANK_FETCH_FAIL.Remove(gameObject, "OnRecordsFetchFail");
        LeaderboardService.ON_RANK_FETCHED.Remove(gameObject, "OnRankFetched");
    }
    private void OnFriendsSwitched()
    {
    }

    /// <summary>
    /// Resets the roster to the player alone, then starts the chain GetRank, OnRankFetched,
    /// GetRecords, OnRecordsFetched. A failure at either fetch reaches OnRecordsFetchFail, which
    /// forces offline mode.
    /// </summary>
    private void OnGlobalSwitched()
    {
        _isOffline = false;
        playersRacing.Clear();
        NotchController.UpdateNotches(playersRacing);
        LeaderboardService.GetRank(PlayerModel.GetRecord(ProgressModel.CurrentMountain), ProgressModel.CurrentMountain, PlayerModel.id);
    }

    private void OnRankFetched(int rank)
    {
        Debug.Log("Rank Fetched: " + rank);
        // Saves the rank only if none is stored yet; later updates happen in AddLeaderboardItem.
        if (ProgressModel.GetRank(ProgressModel.CurrentMountain) == -1)
        {
            ProgressModel.SetRank(ProgressModel.CurrentMountain, rank);
        }

        PlayerRank = rank;
        LeaderboardService.GetRecords(ProgressModel.CurrentMountain, PlayerModel.GetRecord(ProgressModel.CurrentMountain), PlayerModel.id);
    }

    /// <summary>
    /// Cancels pending service calls and clears the roster, then builds the flag-bearer board by
    /// calling OnRecordsFetched with no records.
    /// </summary>
    private void OnOfflineSwitched()
    {
        LeaderboardService.CancelCalls();
        _isOffline = true;
        playersRacing.Clear();

        emptyRecords.Clear();

        OnRecordsFetched();
    }

    /// <summary>
    /// Appends gold, silver, bronze and the player, ranked 1 to 4 by time (lower is better), in
    /// rank order. A time of 0 means none and ranks fourth, and a tie with a flag bearer beats it.
    /// Example: gold 40, silver 45, bronze 50 and player 43 gives gold 1, player 2, silver 3,
    /// bronze 4.
    /// </summary>
    private void AddFlagBearers(List<Record> records, float PlayerRecord)
    {
        float bronzePosition = FlagBearerModel.GetFlagBearerTime(ProgressModel.CurrentMountain, Medal.Bronze);
        float silverPosition = FlagBearerModel.GetFlagBearerTime(ProgressModel.CurrentMountain, Medal.Silver);
        float goldPosition = FlagBearerModel.GetFlagBearerTime(ProgressModel.CurrentMountain, Medal.Gold);

        Record rb;
        Record rs;
        Record rg;

        if (PlayerRecord <= goldPosition && PlayerRecord != 0f)
        {

            rb = new Record(-3, bronzePosition, 4);
            rs = new Record(-2, silverPosition, 3);
            rg = new Record(-1, goldPosition, 2);

            records.Add(new Record(PlayerModel.id, PlayerRecord, 1));
            records.Add(rg);
            records.Add(rs);
            records.Add(rb);

        }
        else if (PlayerRecord <= silverPosition && PlayerRecord != 0f)
        {

            rb = new Record(-3, bronzePosition, 4);
            rs = new Record(-2, silverPosition, 3);
            rg = new Record(-1, goldPosition, 1);

            records.Add(rg);
            records.Add(new Record(PlayerModel.id, PlayerRecord, 2));
            records.Add(rs);
            records.Add(rb);
        }
        else if (PlayerRecord <= bronzePosition && PlayerRecord != 0f)
        {
            rb = new Record(-3, bronzePosition, 4);
            rs = new Record(-2, silverPosition, 2);
            rg = new Record(-1, goldPosition, 1);

            records.Add(rg);
            records.Add(rs);
            records.Add(new Record(PlayerModel.id, PlayerRecord, 3));
            records.Add(rb);


        }
        else
        {
            rb = new Record(-3, bronzePosition, 3);
            rs = new Record(-2, silverPosition, 2);
            rg = new Record(-1, goldPosition, 1);

            records.Add(rg);
            records.Add(rs);
            records.Add(rb);
            records.Add(new Record(PlayerModel.id, PlayerRecord, 4));
        }
        NotchController.UpdateNotches(flagBearerIds);
    }

    private void OnRecordsFetchFail()
    {
        Debug.Log("ON RECORD FETCH FAIL");
        RankController.ForceOfflineMode();
    }

    /// <summary>
    /// Appends the server rows to _records. "Above" entries get consecutive ranks ending just
    /// before PlayerRank, and "below" entries count on from PlayerRank. Example: PlayerRank 10 with
    /// three above entries gives 7, 8, 9; below times 50.00 (the player's), 52.1, 52.1, 53.0 give
    /// 10, 11, 11, 12. Times are parsed with the invariant culture, so a '.' decimal reads the same
    /// in every locale.
    /// </summary>
    private List<Record> SortRecords(JSONObject records, float PlayerRecord)
    {
        JSONObject ahead = records["above"];

        int rank = PlayerRank - ahead.Count;

        foreach (JSONObject j in ahead.list)
        {
            float time = Helpers.Round(float.Parse(j.GetField("time").str, CultureInfo.InvariantCulture), 2);
            int id = Convert.ToInt32(j.GetField("id").str);
            _records.Add(new Record(id, time, rank));
            rank++;
        }

        JSONObject below = records["below"];

        rank = PlayerRank;
        float lastTime = -1f;

        foreach (JSONObject j in below.list)
        {

            float time = Helpers.Round(float.Parse(j.GetField("time").str, CultureInfo.InvariantCulture), 2);

            int id = Convert.ToInt32(j.GetField("id").str);

            // An entry that ties the player or the previous entry shares its rank.
            if (time != PlayerRecord && time != lastTime)
            {
                rank++;
            }

            _records.Add(new Record(id, time, rank));

            lastTime = time;
        }

        return _records;

    }

    /// <summary>
    /// With records, it lays out the server rows and slots the player in. With null, as the offline
    /// path passes, it shows the flag-bearer board. Rows start 50 units down and step down by
    /// ItemPadding.
    /// </summary>
    private void OnRecordsFetched(JSONObject records = null)
    {

        // A response that lands after switching to offline is dropped, so it cannot overwrite the
        // flag-bearer board.
        if (records != null)
        {
            if (_isOffline)
            {
                return;
            }
        }

        // Must run before SortRecords, which appends to _records rather than replacing it.
        _records.Clear();
        ClearItems();
        float playerYPos = -50f;
        bool PlayerAdded = false;
        int playerAboveRank = 0;

        float PlayerRecord = PlayerModel.GetRecord(ProgressModel.CurrentMountain);

        if (records != null)
        {
            _records = SortRecords(records, PlayerRecord);


            foreach (Record r in _records)
            {
                // The player's row goes before the first record with an equal or slower time,
                // carrying the server rank. A player time of 0 never matches here.
                if (PlayerRecord != 0f && PlayerRecord <= r.time && !PlayerAdded)
                {
                    PlayerAdded = true;
                    AddLeaderboardItem(new Record(PlayerModel.id, PlayerRecord, PlayerRank), playerYPos);
                    playerYPos -= ItemPadding;

                }

                if (r.id != PlayerModel.id)
                {
                    playerAboveRank = r.rank;
                    AddLeaderboardItem(r, playerYPos);
                    playerYPos -= ItemPadding;
                }

            }



            // If no slower record was found, the player goes last, ranked one below the last other
            // row.
            if (!PlayerAdded)
            {
                PlayerAdded = true;
                AddLeaderboardItem(new Record(PlayerModel.id, PlayerRecord, playerAboveRank + 1), playerYPos);
            }

        }
        else
        {
            AddFlagBearers(_records, PlayerRecord);

            foreach (Record r in _records)
            {

                AddLeaderboardItem(r, playerYPos);
                playerYPos -= ItemPadding;
            }

        }

        // Get players that are currently racing

        AddPlayersToRace();

        // Force Content Length Calculation

        ScrollArea.ContentLength = ScrollArea.MeasureContentLength();

        // Scrolls to the top when the player is in rows 1 to 4, to the bottom when fewer than five
        // rows follow, and otherwise aims at the row two above the player. Example: with 30 rows,
        // row 3 goes to the top and row 28 to the bottom. Row 15 with RenderHeight 73 and
        // ItemPadding 20 gives y = 93 × 13 = 1209 before remapping.
        if (PlayerPosition < 5f)
        {
            ScrollArea.SetScrollPercentWithoutEvent(0f);
        }
        else
            if ((items.Count - PlayerPosition) < 5f)
        {
            ScrollArea.SetScrollPercentWithoutEvent(1f);
        }
        else
        {

            // Calculate player position
            float y = (LeaderboardItemView.RenderHeight + ItemPadding) * (PlayerPosition - 2f);

            // we need to remap this item
            float remappedY = Helpers.Remap(y, 0f, ScrollArea.ContentLength, -ScrollArea.VisibleAreaLength / 2f, ScrollArea.ContentLength + ScrollArea.VisibleAreaLength / 2f);

            //Normalize re-mapped value

            float normY = remappedY / ScrollArea.ContentLength;
            ScrollArea.Value = normY;

        }

    }

    private void AddLeaderboardItem(Record r, float yPos)
    {

        LeaderboardItemView newItem = ObjectPool.Spawn<LeaderboardItemView>(LeaderboardItem);

        newItem.gameObject.transform.position = new Vector3(30f, ContentContainer.transform.position.y + yPos, ContentContainer.transform.position.z);

        newItem.gameObject.transform.parent = ContentContainer.transform;

        newItem.transform.name = "Leaderboard Item " + items.Count.ToString();

        newItem.Init(r);

        // For the player's row, stores its 1-based index via SetPlayerPosition. When online with a
        // stored rank, it also saves PlayerRank.
        if (r.id == PlayerModel.id)
        {

            PlayerYPos = items.Count * (ItemHeight + 20f);
            SetPlayerPosition = items.Count + 1;
            int oldRank = ProgressModel.GetRank(ProgressModel.CurrentMountain);
            if (oldRank != -1 && !RankController.IsOffline)
            {
                int positionDifference = oldRank - PlayerRank;
                ProgressModel.SetRank(ProgressModel.CurrentMountain, PlayerRank);
            }
        }

        // Taken before the Add below, so it is this row's 0-based index times ItemHeight plus a
        // fixed 20.
        ContentHeight = items.Count * (ItemHeight + 20f);

        items.Add(r.id, newItem);

        newItem.ON_SWITCHED_ON.Add(gameObject, "OnPlayerSelected");
        newItem.ON_SWITCHED_OFF.Add(gameObject, "OnPlayerDeselected");
        newItem.ON_CLICKED.Add(gameObject, "OnPlayerClicked");
    }

    /// <summary>
    /// Marks the player's row as You and selects every other row ranked up to four places above.
    /// Example: player rank 10 selects ranks 6 to 9. The lookup depends on both branches of
    /// OnRecordsFetched adding the player's row.
    /// </summary>
    private void AddPlayersToRace()
    {
        // first select yourself
        LeaderboardItemView player = items[PlayerModel.id];
        player.SetState(LeaderboardItemView.State.You);

        foreach (LeaderboardItemView lv in items.Values)
        {
            if (lv.position >= player.position - 4 && lv.position < player.position)
            {
                if (lv.id != player.id)
                {
                    lv.Select();
                    OnPlayerSelected(lv);
                }
            }
        }

    }

    // Back Button
    private void OnBack()
    {
        SceneManager.ChangeScene("MountainSelect");
    }

    private void OnRace()
    {
        SceneManager.ChangeScene("PreRace");
    }

    /// <summary>
    /// Flag bearers (negative ids) and ids already racing are ignored. The roster holds four
    /// opponents, and a fifth evicts the oldest and resets its row to Them. Example: roster [5, 8,
    /// 9, 12] plus 20 gives [8, 9, 12, 20].
    /// </summary>
    private void OnPlayerSelected(LeaderboardItemView player)
    {
        if (player.id < 0)
        {
            return;
        }

        if (playersRacing.Contains(player.id))
        {
            return;
        }

        if (playersRacing.Count < 4)
        {
            playersRacing.Add(player.id);
        }
        else
        {
            OnPlayerRemovedFromRace(playersRacing[0]);
            playersRacing.RemoveAt(0);
            playersRacing.Add(player.id);
        }

        NotchController.UpdateNotches(playersRacing);

        GhostService.AddPlayersToRace(playersRacing);
    }
    private void OnPlayerDeselected(LeaderboardItemView lv)
    {

        if (!playersRacing.Contains(lv.id))
        {
            return;
        }

        OnPlayerRemovedFromRace(lv.id);


        Debug.Log("Remove Player: " + playersRacing.Count);

        playersRacing.Remove(lv.id);

        NotchController.UpdateNotches(playersRacing);

        GhostService.AddPlayersToRace(playersRacing);
    }

    private void OnModalClosed()
    {
        ScrollControl.IsEnabled = true;
    }

    /// <summary>
    /// Clicks are ignored while the modal is open, and scrolling stays off until ON_CLOSE reaches
    /// OnModalClosed.
    /// </summary>
    private void OnPlayerClicked(Record record)
    {

        if (ModalController.IsEnabled)
        {
            return;
        }

        ModalController.UpdateDetails(record);
        ModalController.IsEnabled = true;
        ScrollControl.IsEnabled = false;
    }

    private void OnPlayerRemovedFromRace(int id)
    {
        if (items.ContainsKey(id))
        {
            items[id].SetState(LeaderboardItemView.State.Them);
        }
    }

    /// <summary>
    /// Returns every row to the pool and drops all listeners on its signals, so a reused row
    /// carries no handlers from the previous fill. AddLeaderboardItem adds fresh ones.
    /// </summary>
    private void ClearItems()
    {
        foreach (LeaderboardItemView lv in items.Values)
        {
            lv.Recycle<LeaderboardItemView>();
            lv.ON_SWITCHED_ON.RemoveAll();
            lv.ON_SWITCHED_OFF.RemoveAll();
            lv.ON_CLICKED.RemoveAll();
        }

        items.Clear();
    }
}
