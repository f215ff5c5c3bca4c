using UnityEngine;

/// <summary>
/// The two browse arrows: ON_ITEM_BROWSE sends -1 for the previous item and 1 for the next.
/// </summary>
public class MarketItemBrowseController : MonoBehaviour
{
	public Signal ON_ITEM_BROWSE = new Signal(typeof(int));

	[SerializeField]
	private ClickButton PreviousItemButton;
	[SerializeField]
	private ClickButton NextItemButton;

	private void Awake()
	{
		PreviousItemButton.ON_CLICK.Add(gameObject, "OnPreviousItem");
		NextItemButton.ON_CLICK.Add(gameObject, "OnNextItem");
	}

	private void OnPreviousItem()
	{
		ON_ITEM_BROWSE.Dispatch(-1);
	}

	private void OnNextItem()
	{
		ON_ITEM_BROWSE.Dispatch(1);
	}
}
