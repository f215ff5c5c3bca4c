/*
 * Opens the AchievementService achievements screen when the attached ClickButton is clicked, and
 * each frame copies AchievementService.PlayerAlias into the ProfileName label whenever the two
 * differ.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour {

    [SerializeField]
    private tk2dTextMesh ProfileName;

    private ClickButton Button;
    
     private void Awake(){
        Button = GetComponent<ClickButton>();
        Button.ON_CLICK.Add(gameObject, "OnButtonClick");
    }

    private void OnButtonClick(){
        AchievementService.ShowAchievements();
    }

    private void Update() {
        //Update titles - kind of hacky..
        if (AchievementService.PlayerAlias != ProfileName.text) {
            ProfileName.text = AchievementService.PlayerAlias;
        }
    }
}
