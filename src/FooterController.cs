/*
 * Fills the footer for one mountain: its icon, its name (with " Mountain" added except for
 * Tutorial), the player's best time and the bronze, silver and gold target times.
 */
using UnityEngine;

public class FooterController : MonoBehaviour 
{
    [SerializeField] tk2dTextMesh NameField;
    [SerializeField] tk2dTextMesh RecordField;
    [SerializeField] IconSelector Icon;
    [SerializeField] tk2dTextMesh BronzeField;
    [SerializeField] tk2dTextMesh SilverField;
    [SerializeField] tk2dTextMesh GoldField;

    public void UpdateFooter(Mountain mountain)
    {
        Icon.SetIcon(mountain);
        string extra = mountain == Mountain.Tutorial ? string.Empty : " Mountain";
        NameField.text = mountain.ToString() + extra;

        float time = PlayerModel.GetRecord(mountain);
        // A record of zero or less counts as never raced, so text is shown in place of a
        // timestamp.
        if (time > 0f)
            RecordField.text = "Best - " + Helpers.FormatTimeStamp(time);
        else
            RecordField.text = "Best - Not Raced";

        BronzeField.text = Helpers.FormatTimeStamp(FlagBearerModel.GetFlagBearerTime(mountain, Medal.Bronze));
        SilverField.text = Helpers.FormatTimeStamp(FlagBearerModel.GetFlagBearerTime(mountain, Medal.Silver));
        GoldField.text = Helpers.FormatTimeStamp(FlagBearerModel.GetFlagBearerTime(mountain, Medal.Gold));
    }
}
