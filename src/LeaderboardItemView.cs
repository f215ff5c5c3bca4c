/*
 * Renders one leaderboard row and reports interaction back to LeaderboardController through three
 * signals. Init resets the row, shows the time, rank and a black placeholder head, then fills it.
 * Ids -1, -2 and -3 are filled from FlagBearerModel; other ids are requested from PlayerService,
 * and the row completes when the matching response arrives. The race toggle drives ON_SWITCHED_ON
 * and ON_SWITCHED_OFF, and the main button drives ON_CLICKED.
 */
using UnityEngine;

public class LeaderboardItemView : MonoBehaviour {

    public enum State { You, Them, Selected };

    /// <summary>
    /// Shared by every row and overwritten by each Awake with its own button height.
    /// LeaderboardController uses it as the row height in its scroll calculation.
    /// </summary>
    public static float RenderHeight = 0f;

    [SerializeField]
	private ClickButton MainButton;
    [SerializeField]
    private SpineSkinController SpineSkin;
    [SerializeField]
    private tk2dTextMesh NameField;
    [SerializeField]
    private tk2dTextMesh TimeField;
    [SerializeField]
    private tk2dTextMesh PositionField;
    [SerializeField]
    private tk2dSprite BackgroundSprite;
    [SerializeField]
    private tk2dSprite FlagSprite;
    [SerializeField]
    private AnimatedMedal medal;
    [SerializeField]
    private tk2dTextMesh QuestionMark;
    [SerializeField]
    private SwitchToggleButton PlayingSwitchButton;

    private Record _record;

    public Signal ON_SWITCHED_OFF = new Signal(typeof(LeaderboardItemView));
    public Signal ON_SWITCHED_ON = new Signal(typeof(LeaderboardItemView));
    public Signal ON_CLICKED = new Signal(typeof(Record));

    private static Color RED_TEXT;
    private static Color GREEN_TEXT;

	private void Awake() {
        RenderHeight = MainButton.renderer.bounds.size.y;
	}

    public void Init(Record record) {
        // Starts from a black silhouette with a question mark, so a reused pooled row does not
        // show the previous player's look while the fetch is pending.
        SpineSkin.RecolorSlots(Color.black);
        QuestionMark.renderer.enabled = true;
        _record = record;

        // A time of 0 means no recorded time and is shown as dashes.
        if (record.time == 0f)
        {
            TimeField.text = "-------";
        }
        else
        {
            TimeField.text = Helpers.FormatTimeStamp(record.time);
        }

        SetState(State.Them);
        PlayingSwitchButton.isEnabled = true;

        PlayingSwitchButton.ON_SWITCHED.Add(gameObject, "OnSwitched");
        MainButton.ON_CLICK.Add(gameObject, "OnMainButtonClicked");
        // Flag bearers are filled at once, stay highlighted as Selected with their race toggle
        // disabled, and cannot open the detail modal.
        if (record.id != -1 && record.id != -2 && record.id != -3)
        {
            FlagSprite.transform.parent.gameObject.SetActive(true);
            medal.gameObject.SetActive(false);
            PlayerService.ON_PLAYER_FETCHED.Add(gameObject, "OnPlayerDataFetched");
            PlayerService.GetPlayer(record.id);
            MainButton.ClickEnabled = true;
        }
        else
        {
            InitFlagBearer(record);
            PlayingSwitchButton.isEnabled = false;
            SetState(State.Selected);
            MainButton.ClickEnabled = false;

        }

        PositionField.text = _record.rank.ToString() + ".";
        

	}

    private void OnPlayerDataFetched(PlayerObj player)
    {
        // PlayerService.ON_PLAYER_FETCHED is shared by every row, so responses for other ids are
        // ignored. The subscription is dropped only after this row's own player arrives.
        if (player.id != _record.id)
        {
            return;
        }
        PlayerService.ON_PLAYER_FETCHED.Remove(gameObject, "OnPlayerDataFetched");
        QuestionMark.renderer.enabled = false;
        SpineSkin.RecolorSlots(Color.white);
        SpineSkin.ApplySkin(player.skin, player.haircolor, player.skincolor, player.furcolor, player.bonecolor, SpineSkinController.SkinType.Head);
        FlagSprite.SetSprite(player.nationality.ToString());

        // The rider and yak names are written only when the record has no fbid.
        if (_record.fbid == null)
        {
            NameField.text = player.ridername + " + " + player.yakname;
        }
    }

    private void InitFlagBearer(Record record)
    {
        QuestionMark.renderer.enabled = false;
        SpineSkin.RecolorSlots(Color.white);
        SpineSkin.ApplySkin(FlagBearerModel.GetSkin(record.id, ProgressModel.CurrentWorld), SpineSkinController.SkinType.Head);
        FlagSprite.transform.parent.gameObject.SetActive(false);
        medal.gameObject.SetActive(true);

        if (record.id == -1)
        {
            NameField.text = "Gold Medal";
            medal.MedalType = Medal.Gold;
        }

        if (record.id == -2)
        {
            NameField.text = "Silver Medal";
            medal.MedalType = Medal.Silver;
        }

        if (record.id == -3)
        {
            NameField.text = "Bronze Medal";
            medal.MedalType = Medal.Bronze;
        }
    }

    public void Select()
    {
        SetState(State.Selected);
        PlayingSwitchButton.SwitchOn();
    }

    private void OnSwitched(bool status)
    {
        if (status)
        {
            SetState(State.Selected);
            ON_SWITCHED_ON.Dispatch(this);
        }
        else
        {
            SetState(State.Them);
            ON_SWITCHED_OFF.Dispatch(this);
        }  
    }

    /// <summary>
    /// States are checked independently: You also disables the race toggle, Them also switches it
    /// off, and Selected changes only the background.
    /// </summary>
    public void SetState(State state)
    {
        if (state == State.You)
        {
            BackgroundSprite.SetSprite("leaderboard_plaque_you");
            PlayingSwitchButton.isEnabled = false;
        }

        if (state == State.Selected)
        {
            BackgroundSprite.SetSprite("leaderboard_plaque_selected");
        }

        if (state == State.Them)
        {
            BackgroundSprite.SetSprite("leaderboard_plaque_them");
            PlayingSwitchButton.SwitchOff();
        }

    }

    public void OnMainButtonClicked() {
        ON_CLICKED.Dispatch(_record);
    }

    public int id
    {
        get { return _record.id; }
    }

    /// <summary>
    /// Returns the record's rank, not the row index; AddPlayersToRace compares these ranks to pick
    /// the rows above the player.
    /// </summary>
    public int position
    {
        get { return _record.rank; }
    }
}
