using UnityEngine;

/// <summary>
/// One item class tab. Sits on a SwitchButton and sends its class on ON_ITEM_SWITCHED whenever
/// that button switches on.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SwitchButton))]
public class MarketSwitchItem : MonoBehaviour
{
	public Signal ON_ITEM_SWITCHED = new Signal(typeof(YakSkinItemClass));

	public YakSkinItemClass ID;

	private void Awake()
	{
		gameObject.GetComponent<SwitchButton>().ON_SWITCHED.Add(gameObject, "OnSwitchButtonSwitched");
	}

	private void OnSwitchButtonSwitched()
	{
		ON_ITEM_SWITCHED.Dispatch(ID);
	}
}
