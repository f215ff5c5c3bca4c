/*
 * Tracks the player's place among the ghost racers and draws a head marker for each racer along a
 * distance bar. When the ghost controller reports its ghosts, one marker is made for the player
 * and one for each ghost, all parented to the markers container. Until the race finishes, each
 * fixed step recounts the place, moves markers along the bar and reorders their depth. The last
 * counted place is dispatched when the player finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class PositionalCounter : MonoBehaviour 
{
	[SerializeField] public tk2dTextMesh TextField;
	[SerializeField] tk2dSprite DistanceBar;
	[SerializeField] GameObject MarkersContainer;
	[SerializeField] GameObject PositionalHeadPrefab;

	Vector3 _v3 = new Vector3(); 

	float barWidth;
	float distanceScale;

	int lastPosition = -1;
	bool _raceOver;

	//Player plus ghosts
	private List<PositionalBubbleHead> Bubbles = new List<PositionalBubbleHead>();
	private List<GameObject>BubblePositions = new List<GameObject>();

	public static Signal ON_FINISH_POSITION_UPDATED = new Signal(typeof(int));

	public static Vector3 EXPAND_SCALE = new Vector3(1.24f, 1.24f, 1);
	public static Vector3 ORIGINAL_SCALE = new Vector3(0.8f, 0.8f, 1);

	void Awake()
	{
		// AddOnce means markers are built from the first ghost list only.
		GhostController.ON_GHOSTS_ADDED.AddOnce(this.gameObject, "InitBubbles");
		GameController.ON_PLAYER_FINISH_SIGNAL.Add(this.gameObject, "OnPlayerFinished");
	}

	void Start()
	{
		barWidth = DistanceBar.renderer.bounds.size.x - 1;
		// distanceScale converts world x into bar units. With a renderer 401 wide (400 after the
		// minus one) and the finish at x 2000, a racer at x 1000 sits 200 units right of the
		// container.
		distanceScale = barWidth/FinishLine.position.x;
	}

	void OnPlayerFinished()
	{
		ON_FINISH_POSITION_UPDATED.Dispatch(lastPosition);
	}

	void InitBubbles(List<GhostView> ghosts)
	{
		GameObject bubble = (GameObject)Instantiate(PositionalHeadPrefab);
		PositionalBubbleHead bubbleHead = bubble.GetComponent<PositionalBubbleHead>();
		bubbleHead.Init(PlayerModel.id);
		Bubbles.Add(bubble.GetComponent<PositionalBubbleHead>());

		foreach(GhostView g in ghosts)
		{
			bubble = (GameObject)Instantiate(PositionalHeadPrefab);
			bubbleHead = bubble.GetComponent<PositionalBubbleHead>();
			bubbleHead.Init(g.id);
			Bubbles.Add(bubble.GetComponent<PositionalBubbleHead>());
		}

		foreach(PositionalBubbleHead bh in Bubbles)
		{
			bh.gameObject.transform.parent = MarkersContainer.transform;
			bh.gameObject.transform.position = MarkersContainer.transform.position;
		}
		
		UpdateDrawOrder();

	}

	void FixedUpdate()
	{
		if(!GameController.HasFinished)
			UpdateRacePosition();

		if(!GameController.HasFinished)
			UpdateDistanceBar();

		if(GameController.HasStarted && !GameController.HasFinished)
			UpdateDrawOrder();
	}

	void UpdateDistanceBar()
	{
		int count = GhostController.ghostViews.Count;
		PositionalBubbleHead bh;

		for(int i = 0; i < count; i++)
		{
			GhostView g = GhostController.ghostViews[i];
			bh = GetBubbleByID(g.id);
			// A marker is only moved while its racer is short of the finish x, so it stays at its
			// last position before the line.
			_v3.x = MarkersContainer.transform.position.x + g.xPos * distanceScale;
			_v3.y = bh.transform.position.y;
			_v3.z = bh.transform.position.z;
			if(FinishLine.position.x > g.xPos)
				bh.transform.position = _v3;

			// The player's marker is moved inside the loop on its first pass, so with no ghosts it
			// is not moved here.
			if(i == 0)
			{
				bh = GetBubbleByID(PlayerModel.id);
				_v3.x = MarkersContainer.transform.position.x + GhostController.PlayerPos * distanceScale;
				_v3.y = bh.transform.position.y;
				_v3.z = bh.transform.position.z;
				if(FinishLine.position.x > GhostController.PlayerPos)
					bh.transform.position = _v3;
			}
		}
	}

	void UpdateDrawOrder()
	{
		PositionalBubbleHead player = GetBubbleByID(PlayerModel.id);

		Bubbles.Sort(SortByXPos);

		for(int i = 0; i < Bubbles.Count; i++)
		{
			_v3.x = Bubbles[i].gameObject.transform.position.x;
			_v3.y = Bubbles[i].gameObject.transform.position.y;
			// After sorting by x, each marker's z is 0.1 times its index above the container's z.
			// The player is then given the container's z minus 0.1, lower than every sorted
			// marker.
			_v3.z = 0.1f * i + Bubbles[i].gameObject.transform.parent.position.z;
			Bubbles[i].gameObject.transform.position = _v3;
		}

		_v3.x = player.gameObject.transform.position.x;
		_v3.y = player.gameObject.transform.position.y;
		_v3.z = -0.1f + player.gameObject.transform.parent.position.z;
		player.gameObject.transform.position = _v3;
	}

	private int SortByXPos(PositionalBubbleHead o1, PositionalBubbleHead o2)
	{
		if(o1.gameObject.transform.position.x > o2.gameObject.transform.position.x)
		{
			return 1;
		}
		else if(o1.gameObject.transform.position.x < o2.gameObject.transform.position.x)
		{
			return -1;
		}
		
		return 0;
	}

	PositionalBubbleHead GetBubbleByID(int id)
	{
		foreach(PositionalBubbleHead b in Bubbles)
		{
			if(b.id == id)
				return b;
		}

		Debug.Log("Bubble does not exist!");
		// When no id matches, this falls back to the first marker, which needs the list to be
		// non-empty.
		return Bubbles[0];
	}

	void UpdateRacePosition()
	{
		// With ghosts present the place becomes 1 plus the number of ghosts ahead: 3 ghosts with
		// two ahead gives 3, shown as "3/4". With no ghosts it stays -1.
		int pos = -1;
		float playerPos = GhostController.PlayerPos;
		int count = GhostController.ghostViews.Count;

		for(int i = 0; i < count; i++)
		{
			GhostView g = GhostController.ghostViews[i];
			if(pos == -1)
				pos = 1;

			if(g.xPos > playerPos)
			{
				pos++;
			}
		}

		if(pos != lastPosition)
		{
			// A smaller number than before is an overtake and flashes green, and a larger one
			// flashes red. The first change away from -1 to any place of 1 or more therefore
			// flashes red.
			if(lastPosition > pos)
				DoOvertake(1);
			else
				DoOvertake(-1);	

			lastPosition = pos;
		}

		TextField.text = pos + "/" + (count + 1);
	}

	void DoOvertake(int direction)
	{
		if(direction == 1)
			TextField.color = ColorPallette.GREEN_COLOR;
		else if(direction == -1)
			TextField.color = ColorPallette.RED_COLOR;

		TextField.transform.localScale = ORIGINAL_SCALE;

		HOTween.Kill(TextField.transform);

		// Two yoyo loops of 0.25 s scale the text up and back, and then the completion handler
		// sets the colour to orange.
		HOTween.To(TextField.transform, 0.25f, new TweenParms()
		           .Loops(2, LoopType.Yoyo)
		           .Prop("localScale", EXPAND_SCALE)
		           .OnComplete(OnOvertakeComplete));

		
	}

	void OnOvertakeComplete()
	{
		TextField.color = ColorPallette.ORANGE_COLOR;
	}


}
