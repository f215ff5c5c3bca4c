/*
 * A grid of color swatches is spawned from an object pool in Awake, laid out in rows of Columns,
 * and kept as a single-selection group. Each swatch's selection signal routes to OnSwatchSelected,
 * which clears every swatch, marks the chosen one, stores its color and dispatches
 * ON_SWATCH_SELECTED with this controller. Start selects the first swatch so a color is chosen
 * from the beginning, and SetToRandom picks one at random the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwatchController : MonoBehaviour
{
	[SerializeField]
	private SwatchView SwatchPrefab;
	[SerializeField]
	private List<Color> SwatchColors = new List<Color>();
	[SerializeField]
	private int Columns = 3;
	[SerializeField]
	private float Padding = 50f;
	[SerializeField]
	private YakSkinItemClass AssociatedClass;

	public Signal ON_SWATCH_SELECTED = new Signal(typeof(SwatchController));

	private List<SwatchView> _swatches = new List<SwatchView>();
	private Color _selectedColor;
	private YakSkinItemClass _associatedClass;

	private void Awake()
	{
		// The pool must exist before Spawn is called in the loop below.
		ObjectPool.CreatePool<SwatchView>(SwatchPrefab);

		//	Structure the swatches
		int column = 0;
		float xPos = 0f;
		float yPos = 0f;

		for(int i = 0; i < SwatchColors.Count; ++i) {

			SwatchView swatch = ObjectPool.Spawn<SwatchView>(SwatchPrefab);
			xPos 	= (swatch.width + Padding) * column;
			// Integer division gives the row: with Columns 3, index 4 lands in row 1 and column 1,
			// so x = (width + Padding) and y = -(height + Padding) from the controller's position.
			yPos 	= -((swatch.height + Padding) * Mathf.FloorToInt(i / Columns));

			// Positions are set in world space from the controller's own position before
			// parenting, so the grid starts at the controller and grows right and downward.
			swatch.gameObject.transform.position 	= new Vector3(gameObject.transform.position.x + xPos, gameObject.transform.position.y + yPos, gameObject.transform.position.z);
			swatch.gameObject.transform.parent 		= gameObject.transform;
			swatch.transform.name 					= "Swatch Item " + i;
			swatch.color 							= SwatchColors[i];
			swatch.selected							= false;
			swatch.ON_SELECTED.Add(gameObject, "OnSwatchSelected");
			_swatches.Add(swatch);

			//	Bump up the position of col items
			column++;
			// The column wraps to zero after Columns items, matching the row change given by i /
			// Columns.
			if(column >= Columns) column = 0;
		}

		_associatedClass = AssociatedClass;
	}
	private void Start()
	{
		if(_swatches.Count > 0) {
			_swatches[0].selected = true;
			OnSwatchSelected(_swatches[0]);
		}
	}

	private void OnSwatchSelected(SwatchView swatch)
	{
		foreach(SwatchView view in _swatches) {
			view.selected = false;
		}
		swatch.selected = true;
		_selectedColor = swatch.color;
		ON_SWATCH_SELECTED.Dispatch(this);
	}

	public void SetToRandom()
	{
		// The integer overload excludes the upper bound, so any index from 0 to Count - 1 can be
		// picked; at least one swatch must exist.
		int randomIndex = Random.Range(0, _swatches.Count);
		_swatches[randomIndex].selected = true;
		OnSwatchSelected(_swatches[randomIndex]);

	}

	public Color selectedColor {
		get { return _selectedColor; }
	}

	public YakSkinItemClass associatedClass {
		get { return _associatedClass; }
	}

}
