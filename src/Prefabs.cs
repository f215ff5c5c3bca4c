/*
 * Keeps the level's prefab references as a tree of serializable groups: Universal holds the gates,
 * checkpoint and audio trigger plus three object groups, TerrainPF wraps one terrain block group,
 * so a prefab is reached by a path such as Universal.Collectables.Coin.
 */
using UnityEngine;

/// <summary>
/// The prefab groups the level builder instantiates from, filled in the inspector. Groups are
/// never null, as the inspector makes them; an unset prefab is null.
/// </summary>
[System.Serializable]
public class Prefabs
{
	/// <summary>
	/// The initializers also give a Prefabs made with new in code its groups, not only one the
	/// inspector fills.
	/// </summary>
	public UniversalGroup Universal = new UniversalGroup();
	public TerrainGroup TerrainPF = new TerrainGroup();

	/// <summary>
	/// Each nested group needs System.Serializable, or Unity neither shows nor saves its fields in
	/// the inspector.
	/// </summary>
	[System.Serializable]
	public class UniversalGroup
	{
		public GameObject CheckPoint;
		public GameObject FinishLine;
		public GameObject StartGate;
		public GameObject AudioTrigger;
		public NonDestructableGroup NonDestructables = new NonDestructableGroup();
		public DestructableGroup Destructables = new DestructableGroup();
		public CollectableGroup Collectables = new CollectableGroup();
	}

	[System.Serializable]
	public class NonDestructableGroup
	{
		public GameObject NonDestructableBox;
		public GameObject NonDestructablePillar;
		public GameObject NonDestructablePlank;
		public GameObject NonDestructableFramebox;
		public GameObject NonDestructableTriangle;
	}

	[System.Serializable]
	public class DestructableGroup
	{
		public GameObject DestructableSmashbox;
		public GameObject DestuctableSmashPillar;
		/// <summary>
		/// Starts as an empty array, so a loop over Boulders finds no items rather than null when
		/// none are set.
		/// </summary>
		public GameObject[] Boulders = new GameObject[0];
	}

	[System.Serializable]
	public class CollectableGroup
	{
		public GameObject Apple;
		public GameObject BadApple;
		public GameObject GoldenApple;
		public GameObject Coin;
	}

	[System.Serializable]
	public class TerrainGroup
	{
		/// <summary>
		/// This is the group's only field, so terrain prefabs are reached as TerrainPF.Terrain
		/// followed by the block's name.
		/// </summary>
		public TerrainBlockGroup Terrain = new TerrainBlockGroup();
	}

	[System.Serializable]
	public class TerrainBlockGroup
	{
		public GameObject GrassRegular;
		public GameObject SnowRegular;
		public GameObject SandRegular;
		public GameObject MagmaRegular;
		public GameObject GrassCaves;
		public GameObject SnowCaves;
		public GameObject SandCaves;
		public GameObject MagmaCaves;
		public GameObject SnowIce;
	}
}
