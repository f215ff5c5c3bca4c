/*
 * Shows full details of one leaderboard player in a modal. UpdateDetails stores the record and
 * requests the player from PlayerService, and OnPlayerFetched fills the full-body skin, names,
 * country, flag and rank once the matching response arrives. Closing hides the modal and raises
 * ON_CLOSE so the leaderboard can resume scrolling.
 */
using UnityEngine;

public class LeaderboardModalController : MonoBehaviour
{
     [SerializeField]
    private SpineSkinController SpineSkin;
    [SerializeField]
    private tk2dTextMesh RiderNameField;
    [SerializeField]
    private tk2dTextMesh YakNameField;
    [SerializeField]
    private tk2dTextMesh CountryField;
    [SerializeField]
    private tk2dTextMesh RankingField;
    [SerializeField]
    private tk2dSprite FlagSprite;
    [SerializeField]
    private ClickButton CloseButton;
    [SerializeField]
    private ClickButton TryOutfitButton;

    private BoxCollider2D _collider;

    private Record _record;

    private bool _isEnabled = true;

    public Signal ON_CLOSE = new Signal();

    void Awake()
    {
        _collider = GetComponent<BoxCollider2D>();
        CloseButton.ON_CLICK.Add(gameObject, "OnCloseClicked");
        TryOutfitButton.ON_CLICK.Add(gameObject, "OnTryOutfitClicked");
    }

    public void UpdateDetails(Record record)
    {
        _record = record;

        // Flag-bearer ids -1 to -3 trigger no fetch, so the fields keep whatever the previous
        // player showed.
        if (record.id != -1 && record.id != -2 && record.id != -3)
        {
            PlayerService.ON_PLAYER_FETCHED.Add(gameObject, "OnPlayerFetched");
            PlayerService.GetPlayer(record.id);
        }
    }

    private void OnPlayerFetched(PlayerObj p)
    {
        if (p.id != _record.id)
        {
            return;
        }

        SpineSkin.ApplySkin(p.skin, p.haircolor, p.skincolor, p.furcolor, p.bonecolor, SpineSkinController.SkinType.Full);

        RiderNameField.text = p.ridername;
        YakNameField.text = p.yakname;
        CountryField.text = CountryConstants.GetCountryName(p.nationality);
        RankingField.text = "# " + _record.rank;
        FlagSprite.SetSprite(p.nationality.ToString());

    }
    private void OnCloseClicked()
    {
        IsEnabled = false;
        ON_CLOSE.Dispatch();
    }

    private void OnTryOutfitClicked()
    {

    }

    /// <summary>
    /// Hides the modal by switching off its collider and every child renderer while the GameObject
    /// stays active. _collider is set in Awake, so this setter needs Awake to have run first.
    /// </summary>
    public bool IsEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;
            _collider.enabled = value;
            foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
            {
                r.enabled = value;
            }
        }
    }
}
