/*
 * Runs a three-step character creation screen: customise the rider, customise the yak, then name
 * them and pick a country before a player is created and the Stable scene loads. Awake fills the
 * static ITEM_LIMITS table, collects swatches and class switches from child objects, and
 * subscribes this component to every button, switch, swatch, the country panel and CustomiseModel.
 * Start then initialises CustomiseModel with the default skin and enters DefaultProfileState.
 * Class switching, browsing and shuffling write items into CustomiseModel, and OnSkinUpdated
 * applies the state from its ON_CUSTOMISED_STATE_UPDATED event to all three Spine models. Swatch
 * colours are painted directly and gathered again when the player is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfileController : MonoBehaviour {

    /// <summary>
    /// Per-class cap passed as the second argument of MarketConstants.GetAllItemsInClass, rebuilt
    /// on every Awake. OnItemSwitch gives classes missing from the table 9999, but OnShuffle and
    /// the clothes branch index it directly, so the classes they read must stay listed.
    /// </summary>
    public static Dictionary<YakSkinItemClass, int> ITEM_LIMITS;

    /// <summary>
    /// Screen steps in order: OnDone moves Rider to Yak to Naming, OnBack moves the other way, and
    /// only SwitchState assigns _currentState.
    /// </summary>
    private enum ProfileState {
        Rider,
        Yak,
        Naming
    }

    [SerializeField]
    private tk2dTextMesh PlayerName;
    [SerializeField]
    private tk2dTextMesh YakName;
    [SerializeField]
    private CountrySelectController CountryController;
    [SerializeField]
    private GameObject CountrySelector;
    
    [SerializeField]
    MarketItemBrowseController BrowseController;
    [SerializeField]
    private CameraController MainCam;
    [SerializeField]
    private SkeletonAnimation PlayerSpine;
    [SerializeField]
    private SkeletonAnimation YakSpine;
    [SerializeField]
    private SkeletonAnimation NamingSpine;

    [SerializeField]
    private GameObject PlayerSwatches;
    [SerializeField]
    private GameObject YakSwatches;

    /// <summary>
    /// Filled once in Awake with the switches under both PlayerSwitches and YakSwitches, so
    /// SwitchToDefaultItem can find a default class in either group.
    /// </summary>
    private List<MarketSwitchItem> Switches = new List<MarketSwitchItem>();
    /// <summary>
    /// Holds rider and yak swatches together; OnShuffle filters them by associatedClass and
    /// OnStartAdventure reads one colour per class.
    /// </summary>
    private List<SwatchController> Swatches = new List<SwatchController>();

    [SerializeField]
    private GameObject BrowseButtons;
    [SerializeField]
    private GameObject PlayerSwitches;
    [SerializeField]
    private GameObject YakSwitches;
    [SerializeField]
    private ClickButton BackButton;
    [SerializeField]
    private ClickButton DoneButton;

    [SerializeField]
    private GameObject DetailPanel;

    [SerializeField]
    private ClickButton CountryButton;
    [SerializeField]
    private CountryIndicatorView CountryIndicator;
    [SerializeField]
    private ClickButton ShuffleButton;
    [SerializeField]
    private ClickButton StartAdventureButton;
    [SerializeField]
    private NamingPanelView NamingPanel;

    [SerializeField]
    private tk2dTextMesh DetailText;

    [SerializeField]
    private YakSkinItemClass DefaultRiderItem;
    [SerializeField]
    private YakSkinItemClass DefaultYakItem;

    [SerializeField]
    private ProfileState DefaultProfileState;
    private ProfileState _currentState;

    /// <summary>
    /// Position in _browseItems of the shown item, seeded from the equipped item in OnClassSwitched
    /// and moved by OnItemScroll; for PlayerClothes the same value indexes the top, bottom and gear
    /// lists.
    /// </summary>
    private int _itemIndex;
    private YakSkinItem _currentItem;
    private YakSkinItemClass _currentClass;
    /// <summary>
    /// Last list loaded by OnItemSwitch; its Count bounds the wrap-around in OnItemScroll.
    /// </summary>
    private List<YakSkinItem> _browseItems;
    /// <summary>
    /// Starts as Yaktopia through the call at the end of Awake and is passed to CreatePlayer.
    /// </summary>
    private Country _country;

    private string _playerName;
    private string _yakName;

    private void Awake() {
        ITEM_LIMITS = new Dictionary<YakSkinItemClass, int>();
        ITEM_LIMITS[YakSkinItemClass.PlayerEyes] = 15;
        ITEM_LIMITS[YakSkinItemClass.PlayerHead] = 10;
        // The chained assignment gives top, bottom and gear the same cap of 4, which lets one
        // index pick a matching set from all three lists.
        ITEM_LIMITS[YakSkinItemClass.PlayerTop] = ITEM_LIMITS[YakSkinItemClass.PlayerBottom] = ITEM_LIMITS[YakSkinItemClass.PlayerGear] = 4;
        ITEM_LIMITS[YakSkinItemClass.YakHorns] = 5;
        ITEM_LIMITS[YakSkinItemClass.YakEyes] = 9;

        BrowseController.ON_ITEM_BROWSE.Add(gameObject, "OnItemScroll");
        DoneButton.ON_CLICK.Add(gameObject, "OnDone");
        BackButton.ON_CLICK.Add(gameObject, "OnBack");
        ShuffleButton.ON_CLICK.Add(gameObject, "OnShuffle");
        CountryButton.ON_CLICK.Add(gameObject, "OnCountry");
        StartAdventureButton.ON_CLICK.Add(gameObject, "OnStartAdventure");

        CountryController.ON_COUNTRY_SELECTED.Add(gameObject, "OnCountrySelected");
        CountryController.ON_COUNTRY_PANEL_CLOSED.Add(gameObject, "OnCountryPanelClosed");

        // Both lists must be filled here, before Start calls SwitchState, because
        // SwitchToDefaultItem searches Switches.
        SetupSwatches();
        SetupSwitches();

        CustomiseModel.ON_CUSTOMISED_STATE_UPDATED.Add(gameObject, "OnSkinUpdated");

        // Applies the default country through the normal handler so the field, the hidden selector
        // and the indicator agree.
        OnCountrySelected(Country.Yaktopia);
    }

	// Use this for initialization
	void Start() {
        // The true argument loops each idle animation on track 0.
        PlayerSpine.state.SetAnimation(0, "riderstand", true);
        YakSpine.state.SetAnimation(0, "yaksolo", true);
        NamingSpine.state.SetAnimation(0, "idle", true);
        // Must run before SwitchState, since entering a step reads the equipped item from
        // CustomiseModel to seed _itemIndex.
        CustomiseModel.Init(MarketConstants.GetDefaultSkin());
        SwitchState(DefaultProfileState);
	}
    

    
    //************************* EVENT HANDLERS *****************************//
    private void OnStartAdventure() {
        // Both name labels must be non-empty; otherwise the click does nothing.
        if (PlayerName.text.Length > 0 && YakName.text.Length > 0) {
            // Disabled before the request starts, so the button stays off while the creation
            // coroutine runs.
            StartAdventureButton.isEnabled = false;
            Dictionary<YakSkinItemClass, Color> colors = new Dictionary<YakSkinItemClass, Color>();
            foreach (SwatchController sw in Swatches) {
                // Each swatch needs its own associatedClass, since Dictionary.Add throws on a
                // repeated key.
                colors.Add(sw.associatedClass, sw.selectedColor);
            }
            // AddOnce registers the handler for a single ON_PLAYER_CREATED, and it is registered
            // before the coroutine starts.
            PlayerService.ON_PLAYER_CREATED.AddOnce(gameObject, "OnPlayerCreated");
            Coroutiner.StartCoroutine(PlayerService.CreatePlayer(PlayerName.text, YakName.text, _country, CustomiseModel.GetSkin(), colors));
        }
    }

    private void OnPlayerCreated(PlayerObj p) {
        // Selects the new player by its id, then leaves this screen for the Stable scene.
        PlayerService.SelectPlayer(p.id);
        SceneManager.ChangeScene("Stable");
    }

    private void OnCountry() {
        CountrySelector.SetActive(true);
    }

    private void OnCountryPanelClosed() {
        CountrySelector.SetActive(false);
    }

    private void OnCountrySelected(Country c) {
        // Also called from Awake for the default country; every call closes the selector.
        _country = c;
        CountrySelector.SetActive(false);
        CountryIndicator.SetCountry(c);
    }

    /*Shuffle*/
    private void OnShuffle() {
        // Shuffle only changes the classes of the current step; Naming matches no case, and its
        // Shuffle button is hidden.
        switch (_currentState) {
            case ProfileState.Rider:
                foreach (SwatchController sw in Swatches) {
                    // Only skin and hair colours are randomised; the other rider swatches keep
                    // their colour.
                    if (sw.associatedClass == YakSkinItemClass.PlayerSkin || sw.associatedClass == YakSkinItemClass.PlayerHair) {
                        sw.SetToRandom();
                    }
                }
                //Get a random set, since they all have the same price, we can just add our set to the current state
                //Get index of top
                int index = Random.Range(0, MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerTop, ITEM_LIMITS[YakSkinItemClass.PlayerTop]).Count);
                // The index is drawn from the top list's Count and reused for bottom and gear, so
                // those lists must hold at least as many items; with 4 tops, an index of 0 to 3
                // picks the matching bottom and gear.
                List<YakSkinItem> items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerTop, ITEM_LIMITS[YakSkinItemClass.PlayerTop]);
                CustomiseModel.AddItemToSavedState(items[index]);

                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerBottom, ITEM_LIMITS[YakSkinItemClass.PlayerBottom]);
                CustomiseModel.AddItemToSavedState(items[index]);
                
                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerGear, ITEM_LIMITS[YakSkinItemClass.PlayerGear]);
                CustomiseModel.AddItemToSavedState(items[index]);

                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerHead, ITEM_LIMITS[YakSkinItemClass.PlayerHead]);
                // Head, eyes, face detail and nose are drawn independently; the int Random.Range
                // excludes its upper bound, so the index stays inside any non-empty list.
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);

                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerEyes, ITEM_LIMITS[YakSkinItemClass.PlayerEyes]);
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);
                
                // Face detail and nose have no ITEM_LIMITS entry, so the same 9999 cap as in
                // OnItemSwitch is passed.
                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerFaceDetail, 9999);
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);
                
                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerNose, 9999);                
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);
                break;
            case ProfileState.Yak:
                foreach (SwatchController sw in Swatches) {
                    // Yak shuffle randomises fur and bone colours, then draws horns, eyes and
                    // breed independently.
                    if (sw.associatedClass == YakSkinItemClass.YakFur || sw.associatedClass == YakSkinItemClass.YakBones) {
                        sw.SetToRandom();
                    }
                }
                //Get a random set, since they all have the same price, we can just add our set to the current state
                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.YakHorns, ITEM_LIMITS[YakSkinItemClass.YakHorns]);
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);

                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.YakEyes, ITEM_LIMITS[YakSkinItemClass.YakEyes]);
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);

                items = MarketConstants.GetAllItemsInClass(YakSkinItemClass.YakBreed, 9999);
                CustomiseModel.AddItemToSavedState(items[Random.Range(0, items.Count)]);
                break;
        }
    }

    /*Back*/
    private void OnBack() {
        // Rider has no previous step, and SwitchState hides its Back button.
        if (_currentState == ProfileState.Yak) {
            SwitchState(ProfileState.Rider);
        }
        else if (_currentState == ProfileState.Naming) {
            SwitchState(ProfileState.Yak);
        }
    }

    /*Done This State*/
    private void OnDone() {
        // Naming is the last step; its Done button is hidden, and creation goes through
        // OnStartAdventure instead.
        switch (_currentState) {
            case ProfileState.Rider:
                SwitchState(ProfileState.Yak);
                break;
            case ProfileState.Yak:
                SwitchState(ProfileState.Naming);
                break;
        }
    }

    //************************* /EVENT HANDLERS *****************************//

    

    //************************* CLASS SWITCHING *****************************//

    /* Setup the right event handlers for switch buttons */
    private void SetupSwitches() {        
        // GetComponentsInChildren without an argument skips inactive objects, so both switch
        // groups must be active when Awake runs.
        foreach (MarketSwitchItem mt in PlayerSwitches.GetComponentsInChildren<MarketSwitchItem>()) {
            Switches.Add(mt);
        }

        foreach (MarketSwitchItem mt in YakSwitches.GetComponentsInChildren<MarketSwitchItem>()) {
            Switches.Add(mt);
        }

        foreach (MarketSwitchItem ms in Switches) {
            // Every switch reports its class to OnClassSwitched.
            ms.ON_ITEM_SWITCHED.Add(gameObject, "OnClassSwitched");
        }        
    }

    /* Setup the right event handlers for swatches, we want to change the color of all 
     * parts in the class */
    private void SetupSwatches() {
        // The same active-object rule applies: swatches under an inactive group at Awake are not
        // collected.
        foreach(SwatchController sw in PlayerSwatches.GetComponentsInChildren<SwatchController>()){
            Swatches.Add(sw);
        }

        foreach (SwatchController sw in YakSwatches.GetComponentsInChildren<SwatchController>()) {
            Swatches.Add(sw);
        }

        foreach (SwatchController sw in Swatches) {
            sw.ON_SWATCH_SELECTED.Add(gameObject, "OnSwatchSelected");
        }        
    }

    /*On Swatch Clicked, Paint All Slots in the class new color */
    private void OnSwatchSelected(SwatchController Swatch) {
        // The class's slots are recoloured on all three models, so the rider, yak and naming views
        // show the same colour.
        List<SkinSlot> slots = MarketConstants.GetClassSlots(Swatch.associatedClass);
        
        PlayerSpine.gameObject.GetComponent<SpineSkinController>().RecolorSlots(slots, Swatch.selectedColor);
        
        YakSpine.gameObject.GetComponent<SpineSkinController>().RecolorSlots(slots, Swatch.selectedColor);

        NamingSpine.gameObject.GetComponent<SpineSkinController>().RecolorSlots(slots, Swatch.selectedColor);
    }

    /*State Object For This View */
    private void SwitchState(ProfileState state) {
        _currentState = state;
        // Any step change closes the country selector, including one opened in Naming.
        CountrySelector.SetActive(false);
        switch (state) {
            case ProfileState.Rider:
                BackButton.gameObject.SetActive(false);
                PlayerSwitches.SetActive(true);
                YakSwitches.SetActive(false);
                DetailPanel.SetActive(true);

                CountryButton.gameObject.SetActive(false);
                CountryIndicator.gameObject.SetActive(false);
                ShuffleButton.gameObject.SetActive(true);
                StartAdventureButton.gameObject.SetActive(false);
                NamingPanel.gameObject.SetActive(false);

                DoneButton.gameObject.SetActive(true);

                BrowseButtons.gameObject.SetActive(true);

                // Selects the step's default class, which also sets the detail text, the swatch or
                // browse controls and the current item.
                SwitchToDefaultItem(DefaultRiderItem);                

                // Camera targets are offsets from each model: rider x-20, y+100; yak x+25, y+100;
                // naming x+25, y+230; z stays -10.
                MainCam.SetTarget(new Vector3(PlayerSpine.gameObject.transform.position.x - 20f, PlayerSpine.gameObject.transform.position.y + 100f, -10f));
                break;
            case ProfileState.Yak:
                BackButton.gameObject.SetActive(true);
                PlayerSwitches.SetActive(false);
                YakSwitches.SetActive(true);
                DetailPanel.SetActive(true);

                CountryButton.gameObject.SetActive(false);
                CountryIndicator.gameObject.SetActive(false);
                ShuffleButton.gameObject.SetActive(true);
                StartAdventureButton.gameObject.SetActive(false);
                NamingPanel.gameObject.SetActive(false);

                DoneButton.gameObject.SetActive(true);

                BrowseButtons.gameObject.SetActive(true);
                SwitchToDefaultItem(DefaultYakItem);

                MainCam.SetTarget(new Vector3(YakSpine.gameObject.transform.position.x + 25f, YakSpine.gameObject.transform.position.y + 100f, -10f));
                break;
            case ProfileState.Naming:
                BackButton.gameObject.SetActive(true);
                PlayerSwitches.SetActive(false);
                YakSwitches.SetActive(false);
                DetailPanel.SetActive(false);

                CountryButton.gameObject.SetActive(true);
                CountryIndicator.gameObject.SetActive(true);
                ShuffleButton.gameObject.SetActive(false);
                StartAdventureButton.gameObject.SetActive(true);
                NamingPanel.gameObject.SetActive(true);

                DoneButton.gameObject.SetActive(false);

                BrowseButtons.gameObject.SetActive(false);

                // Swatches are hidden here because OnClassSwitched, which normally toggles them,
                // is not called for Naming.
                YakSwatches.gameObject.SetActive(false);
                PlayerSwatches.gameObject.SetActive(false);

                MainCam.SetTarget(new Vector3(NamingSpine.gameObject.transform.position.x + 25f, NamingSpine.gameObject.transform.position.y + 230f, -10f));
                break;
        }
    }

    /* Swap our current checkbox by setting its button to siwtchON (silently), and then sending off the 
     * event to everyone else */
    private void SwitchToDefaultItem(YakSkinItemClass item) {
        foreach (MarketSwitchItem ms in Switches) {
            if (ms.ID == item) {
                // Only a switch whose ID equals the default class is turned on, so each default
                // must match one switch ID for it to show as selected.
                ms.gameObject.GetComponent<SwitchButton>().SwitchOn();
            }
        }        
        // Called directly so the detail text, controls and item index update for the default
        // class.
        OnClassSwitched(item);
    }

    /* Class Switch Input, we need to alert the browse controller, (or just call it directly),
     * we also need to swap the view, from swatches to browse */
    private void OnClassSwitched(YakSkinItemClass itemClass) {
        
        _currentClass = itemClass;
        // The title comes from the enum name by ordered replacements: YakHorns becomes Horns,
        // YakFur becomes Fur and then Yak Colors, PlayerFaceDetail becomes PlayerFace Detail and
        // then Facial Detail, so reordering these lines changes the labels.
        string newdesc = itemClass.ToString();

        //Get the right title for the switch and replace
        newdesc = newdesc.Replace("Yak", string.Empty);
        newdesc = newdesc.Replace("PlayerObj", string.Empty);
        newdesc = newdesc.Replace("FaceDetail", "Face Detail");
        newdesc = newdesc.Replace("PlayerSkin", "Rider Colors");
        newdesc = newdesc.Replace("PlayerHead", "Hair");
        newdesc = newdesc.Replace("PlayerEyes", "Eyes");
        newdesc = newdesc.Replace("PlayerNose", "Nose");
        newdesc = newdesc.Replace("PlayerFace Detail", "Facial Detail");
        newdesc = newdesc.Replace("PlayerClothes", "Outfit");
        newdesc = newdesc.Replace("Fur", "Yak Colors");        
        DetailText.text = newdesc;

        //Get the right set of buttons i.e. Swatches or browse
        if (itemClass == YakSkinItemClass.PlayerSkin) {
            // PlayerSkin shows the rider swatches, YakFur the yak swatches, and every other class
            // the browse arrows, YakBones included.
            BrowseButtons.SetActive(false);
            YakSwatches.SetActive(false);
            PlayerSwatches.SetActive(true);
        }
        else if (itemClass == YakSkinItemClass.YakFur) {
            BrowseButtons.SetActive(false);
            YakSwatches.SetActive(true);
            PlayerSwatches.SetActive(false);
        }
        else {
            BrowseButtons.SetActive(true);
            YakSwatches.SetActive(false);
            PlayerSwatches.SetActive(false);
        }

        //Done Set Buttons, We still need to switch to the default item anyway if this is a browse state
        if (itemClass != YakSkinItemClass.PlayerSkin &&
            itemClass != YakSkinItemClass.YakFur &&
            itemClass != YakSkinItemClass.YakBones) {
            //If its hair or clothes, grab the one that's active for the relevant item, i.e. our hair index is our head index
            //our clothes index is our top index
            if (itemClass != YakSkinItemClass.PlayerClothes) {
                // Seeds the index from the equipped item so browsing starts at what the model
                // wears; clothes use the top's index because top, bottom and gear move together.
                // YakBones is excluded here with the two colour classes, so it loads no item list.
                _itemIndex = MarketConstants.GetProductIndex(CustomiseModel.GetSkinnedItem(itemClass));
            }
            else {
                _itemIndex = MarketConstants.GetProductIndex(CustomiseModel.GetSkinnedItem(YakSkinItemClass.PlayerTop));
            }
            
            
            //get active item in class, stick that on the list, and off we go...
            //Call off OnScroll....
            OnItemSwitch(_currentClass);
        }        
    }
    //************************* CLASS SWITCHING *****************************//

    //************************* ITEM BROWSE *****************************//
    
    /* Item Scroll, adjust the index and call off OnItemSwitch */
    private void OnItemScroll(int direction) {
        // Wraps around: with 4 items, index 3 plus 1 gives 4 and resets to 0, and 0 minus 1 gives
        // -1 and becomes 3. A step that overshoots by more than one lands on an end, not on a
        // modulo position.
        _itemIndex += direction;

        //If it's our list, looparound
        if (_itemIndex > _browseItems.Count - 1) {
            _itemIndex = 0;
        }
        if (_itemIndex < 0) {
            _itemIndex = _browseItems.Count - 1;
        }

        //Switch the item
        OnItemSwitch(_currentClass);
    }

    /*Item Switch, fetch the right item list */
    private void OnItemSwitch(YakSkinItemClass iClass) {
        //Different rules for different classes
        if (iClass != YakSkinItemClass.PlayerClothes) {
            // Classes missing from ITEM_LIMITS fall back to a cap of 9999.
            int max = ITEM_LIMITS.ContainsKey(iClass) ? ITEM_LIMITS[iClass] : 9999;
            _browseItems = MarketConstants.GetAllItemsInClass(iClass, max);
            // _itemIndex must lie inside this capped list; it comes from GetProductIndex or from
            // the wrap-around in OnItemScroll.
            CustomiseModel.AddItemToSavedState(_browseItems[_itemIndex]);
        }
        else {
            // Clothes are one choice: the same index picks top, bottom and gear, and _browseItems
            // ends as the gear list, whose length bounds scrolling.
            _browseItems = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerTop, ITEM_LIMITS[YakSkinItemClass.PlayerTop]);
            CustomiseModel.AddItemToSavedState(_browseItems[_itemIndex]);
            
            _browseItems = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerBottom, ITEM_LIMITS[YakSkinItemClass.PlayerBottom]);
            CustomiseModel.AddItemToSavedState(_browseItems[_itemIndex]);
            
            _browseItems = MarketConstants.GetAllItemsInClass(YakSkinItemClass.PlayerGear, ITEM_LIMITS[YakSkinItemClass.PlayerGear]);
            CustomiseModel.AddItemToSavedState(_browseItems[_itemIndex]);
        }
    }

    /* SKIN UPDATED */
    private void OnSkinUpdated(Dictionary<YakSkinItemClass, YakSkinItem> state) {
        // The state is flattened into one item per class and applied as a full skin to all three
        // models, so every view shows the same outfit.
        List<YakSkinItem> skin = new List<YakSkinItem>();
        foreach (YakSkinItem item in state.Values) {
            skin.Add(item);
        }

        PlayerSpine.gameObject.GetComponent<SpineSkinController>().ApplySkin(skin, SpineSkinController.SkinType.Full);

        YakSpine.gameObject.GetComponent<SpineSkinController>().ApplySkin(skin, SpineSkinController.SkinType.Full);

        NamingSpine.gameObject.GetComponent<SpineSkinController>().ApplySkin(skin, SpineSkinController.SkinType.Full);
    }
    //************************* /ITEM BROWSE *****************************//
}
