/*
 * Checks that LevelEditorBuilderScript's add methods instantiate from its prefab set, file each
 * piece under a named container and put it at that container's fixed depth. The test fills in only
 * the checkpoint, coin and regular grass prefabs the calls need, and injects them before any add.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelBuilderTests
{
	[Fact]
	public void TheAddMethodsFileEachPieceUnderItsContainerAtItsDepth()
	{
		Harness.Fresh();
		Prefabs prefabs = new Prefabs();
		prefabs.Universal.CheckPoint = Engine.NewPrefab("CheckPoint");
		prefabs.Universal.Collectables.Coin = Engine.NewPrefab("Coin");
		prefabs.Universal.Collectables.Coin.AddComponent<CoinCollectable>();
		prefabs.TerrainPF.Terrain.GrassRegular = Engine.NewPrefab("GrassRegular");
		GameObject level = new GameObject("Level");
		LevelEditorBuilderScript builder = level.AddComponent<LevelEditorBuilderScript>();
		// prefabs is a private field, so reflection sets it; the add calls below instantiate from
		// it.
		typeof(LevelEditorBuilderScript).GetField("prefabs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(builder, prefabs);

		GameObject checkpoint = builder.AddCheckpoint(new Vector3(10, 2, 7), LevelEditorBuilderScript.CHECKPOINT_REGULAR);
		GameObject coin = builder.AddCollectable(new Vector3(20, 3, 7), LevelEditorBuilderScript.COIN);
		GameObject second = builder.AddCollectable(new Vector3(21, 3, 7), LevelEditorBuilderScript.COIN);
		GameObject terrain = builder.AddTerrainBlock(new Vector3(30, 4, 7), LevelEditorBuilderScript.REGULAR);

		Assert.Equal("Checkpoints", checkpoint.transform.parent.name);
		// The z of 7 passed in is replaced by Z_CHECKPOINTS, while x and y are kept.
		Assert.Equal(new Vector3(10, 2, LevelEditorBuilderScript.Z_CHECKPOINTS), checkpoint.transform.position);
		Assert.Equal("Coins", coin.transform.parent.name);
		Assert.Equal("Collectables", coin.transform.parent.parent.name);
		Assert.Equal(LevelEditorBuilderScript.Z_COLLECTABLES, coin.transform.position.z);
		// Names carry a running index per kind: 0 for the first coin and 1 for the second.
		Assert.Equal(new[] { "Collectable (Coin) 0", "Collectable (Coin) 1" }, new[] { coin.name, second.name });
		Assert.Equal("Regular Terrain (Grass)", terrain.name);
		Assert.Equal("Terrain", terrain.transform.parent.name);
		Assert.Equal(new Vector3(30, 4, LevelEditorBuilderScript.Z_TERRAIN), terrain.transform.position);
		// The containers hang under the builder's own object, here Level.
		Assert.Same(level.transform, terrain.transform.parent.parent);
	}
}
