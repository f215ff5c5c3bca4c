/*
 * Builds level content in the editor: each Add method instantiates one prefab at a given position,
 * names it, and files it under a named container GameObject below this object. Containers are
 * looked up by name and created on first use by CreateContainer, so repeated calls reuse the same
 * grouping such as Terrain, Collectables or Physical Objects. Each container's world z acts as a
 * layer depth, and placed objects copy that z, which keeps every kind of content on its own plane.
 * Integer type codes select the prefab variant, and an unknown code falls back to a default prefab
 * in most methods.
 */
using UnityEngine;
using System;

public class LevelEditorBuilderScript : MonoBehaviour
{


    /// <summary>
    /// Type codes for AddCollectable. The groups below reuse the same small integers, so a code
    /// only means something together with the Add method it is passed to.
    /// </summary>
    public const int APPLE = 0;
    public const int BAD_APPLE = 1;
    public const int GOLDEN_APPLE = 2;
    public const int COIN = 3;

    /// <summary>
    /// Terrain type codes for AddTerrainBlock, combined there with the world field to pick the
    /// prefab.
    /// </summary>
    public const int REGULAR = 0;
    public const int CAVES = 1;
    public const int ICE = 2;

    public const int NON_DESTRUCTABLE_BOX = 0;
    public const int NON_DESTRUCTABLE_PILLAR = 1;
    public const int NON_DESTRUCTABLE_PLANK = 2;
    public const int NON_DESTRUCTABLE_FRAMEBOX = 3;
    public const int NON_DESTRUCTABLE_TRIANGLE = 4;

    public const int DESTRUCTABLE_SMASHBOX = 0;
    public const int DESTRUCTABLE_SMASHPILLAR = 1;

    public const int CHECKPOINT_REGULAR = 0;
    public const int CHECKPOINT_FINISHLINE = 1;

    public const int SETPIECE_STARTGATE = 0;

    /// <summary>
    /// Depths given to containers, and from them to the objects placed inside. Several groups share
    /// a value, for example Z_TERRAIN and Z_NON_DESTRUCTABLES are both -6.
    /// </summary>
    public const int Z_CHECKPOINTS = -5;
    public const int Z_TERRAIN = -6;
    public const int Z_TERRAIN_CAVES = 2;
    public const int Z_TERRAIN_ICE = -1;
    public const int Z_COLLECTABLES = -4;
    public const int Z_NON_DESTRUCTABLES = -6;
    public const int Z_DESTRUCTABLES = 0;
    public const int Z_BOULDERS = -5;

    [Range(1, 6)]
    [SerializeField]
    private int stage;
    /// <summary>
    /// Chooses the Grass, Snow, Sand or Magma prefab in AddTerrainBlock, and is also written into
    /// each terrain block's name.
    /// </summary>
    [SerializeField]
    private World world;
    /// <summary>
    /// Holds every prefab reference these methods instantiate, reached through Universal and
    /// TerrainPF.
    /// </summary>
    [SerializeField]
    private Prefabs prefabs;

#region "Build Level"
    public void ExportLevel() {
    }
#endregion

#region Instantiate Objects

    /// <summary>
    /// Returns the new checkpoint parented under the Checkpoints container at that container's
    /// depth.
    /// </summary>
    public GameObject AddCheckpoint(Vector3 pos, int type)
    {
        GameObject GO;
        switch(type) {
            case CHECKPOINT_REGULAR:
                GO = (GameObject)Instantiate(this.prefabs.Universal.CheckPoint, pos, Quaternion.identity);
                GO.name = "Checkpoint";
                break;
            case CHECKPOINT_FINISHLINE:
                GO = (GameObject)Instantiate(this.prefabs.Universal.FinishLine, pos, Quaternion.identity);
                GO.name = "Finishline";
                break;
            // Codes other than the two checkpoint constants also produce a regular checkpoint.
            default:
                GO = (GameObject)Instantiate(this.prefabs.Universal.CheckPoint, pos, Quaternion.identity);
                GO.name = "Checkpoint";
                break;
        }
        
        //create container if not exist 
        GameObject containerGo = Helpers.GetChildGameObjectByName(this.gameObject, "Checkpoints");
        // Created at Z_CHECKPOINTS (-5) only on first use; a container that already exists keeps
        // whatever depth it has now.
        if (containerGo == null) {
            containerGo = CreateContainer("Checkpoints", Z_CHECKPOINTS, this.gameObject.transform);
        }

        // Assigning transform.parent keeps the world position, so the object stays where it was
        // instantiated until the next line moves it.
        GO.transform.parent = containerGo.transform; //parent
        
        // Only z changes: x and y keep pos, and z takes the container's world z, for example -5
        // for a freshly created Checkpoints container.
        GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
        return GO;
    }

    /// <summary>
    /// Every code, known or not, yields a Start Gate, filed under Set Pieces.
    /// </summary>
    public GameObject AddSetPiece(Vector3 pos, int type)
    {
        GameObject GO;
        switch(type) {
            case SETPIECE_STARTGATE:
                GO = (GameObject)Instantiate(this.prefabs.Universal.StartGate, pos, Quaternion.identity);
                GO.name = "Start Gate";
                break;
            default:
                GO = (GameObject)Instantiate(this.prefabs.Universal.StartGate, pos, Quaternion.identity);
                GO.name = "Start Gate";
                break;
        }
        
        //create container if not exist 
        GameObject containerGo = Helpers.GetChildGameObjectByName(this.gameObject, "Set Pieces");
        if (containerGo == null) {
            // Set Pieces is placed at the checkpoint depth, -5.
            containerGo = CreateContainer("Set Pieces", Z_CHECKPOINTS, this.gameObject.transform);
        }

        GO.transform.parent = containerGo.transform; //parent
        
        GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
        return GO;
    }

    /// <summary>
    /// A death point is an instance of the CheckPoint prefab that is renamed and kept in its own
    /// container, so it can be told apart from real checkpoints.
    /// </summary>
    public GameObject AddDeathPoint(Vector3 pos)
    {
        GameObject GO = (GameObject)Instantiate(this.prefabs.Universal.CheckPoint, pos, Quaternion.identity);

        //create container if not exist 
        GameObject containerGo = Helpers.GetChildGameObjectByName(this.gameObject, "Deathpoints");
        if (containerGo == null)
        {
            // Deathpoints container sits at z 0.
            containerGo = this.CreateContainer("Deathpoints", 0, this.gameObject.transform);
        }

        GO.transform.parent = containerGo.transform; //parent

        GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
        GO.name = "Deathpoint";

        return GO;
    }

    /// <summary>
    /// Places an audio trigger and hands it the transition value.
    /// </summary>
    public GameObject AddAudioTrigger(Vector3 pos, int transition)
    {
        GameObject GO = (GameObject)Instantiate(this.prefabs.Universal.AudioTrigger, pos, Quaternion.identity);

        //create container if not exist 
        GameObject containerGo = Helpers.GetChildGameObjectByName(this.gameObject, "AudioTriggers");
        if (containerGo == null) {
            containerGo = this.CreateContainer("AudioTriggers", 0, this.gameObject.transform);
        }
        GO.transform.parent = containerGo.transform; //parent
        GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
        GO.name = "AudioTrigger";

        // Expects the AudioTrigger prefab to carry an AudioTrigger component; transition is passed
        // to setTransition unchanged.
        GO.GetComponent<AudioTrigger>().setTransition(transition);
        
        return GO;
    }



    //DESTRUCTABLE -->
    public GameObject AddNonDestructableObject(Vector3 pos, int type) {
        // Files the object two levels down, under Physical Objects and then Non-Destructables.
        GameObject GO;
        switch (type) {
            case NON_DESTRUCTABLE_BOX:
                GO = (GameObject)Instantiate(this.prefabs.Universal.NonDestructables.NonDestructableBox, pos, Quaternion.identity);
                GO.name = "Non-Destructable Box";
                break;
            case NON_DESTRUCTABLE_PILLAR:
                GO = (GameObject)Instantiate(this.prefabs.Universal.NonDestructables.NonDestructablePillar, pos, Quaternion.identity);
                GO.name = "Non-Destructable Pillar";
                break;
            case NON_DESTRUCTABLE_PLANK:
                GO = (GameObject)Instantiate(this.prefabs.Universal.NonDestructables.NonDestructablePlank, pos, Quaternion.identity);
                GO.name = "Non-Destructable Plank";
                break;
            case NON_DESTRUCTABLE_FRAMEBOX:
                GO = (GameObject)Instantiate(this.prefabs.Universal.NonDestructables.NonDestructableFramebox, pos, Quaternion.identity);
                GO.name = "Non-Destructable FrameBox";
                break;
            case NON_DESTRUCTABLE_TRIANGLE:
                GO = (GameObject)Instantiate(this.prefabs.Universal.NonDestructables.NonDestructableTriangle, pos, Quaternion.identity);
                GO.name = "Non-Destructable Triangle";
                break;
            // Unknown codes fall back to the box prefab.
            default:
                GO = (GameObject)Instantiate(this.prefabs.Universal.NonDestructables.NonDestructableBox, pos, Quaternion.identity);
                GO.name = "Non-Destructable Box";
                break;
        }

        //create container if not exist 
        GameObject collectablesGO = Helpers.GetChildGameObjectByName(this.gameObject, "Physical Objects");
        if (collectablesGO == null) {
            // The shared Physical Objects parent sits at z 0 and is also created by the
            // destructable and boulder methods, whichever runs first.
            collectablesGO = CreateContainer("Physical Objects", Z_DESTRUCTABLES, this.gameObject.transform);
        }

        GameObject containerGo = Helpers.GetChildGameObjectByName(collectablesGO, "Non-Destructables");
        if (containerGo == null) {
            // CreateContainer sets the world position before parenting, so this container ends up
            // at world z -6 no matter what z Physical Objects has.
            containerGo = CreateContainer("Non-Destructables", Z_NON_DESTRUCTABLES, collectablesGO.transform);
        }

        GO.transform.parent = containerGo.transform; //parent
        
        // Uses pos directly for x and y rather than reading back the instantiated transform; both
        // hold the same values here.
        GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-ndex;
        return GO;

    }
    //DESTRUCTABLE <--

    //DESTRUCTABLE -->
    public GameObject AddDestructableObject(Vector3 pos, int type)
    {

        // Same two-level filing as non-destructables, but under Destructables at z 0.
        GameObject GO;
        switch (type) {
            case DESTRUCTABLE_SMASHBOX:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Destructables.DestructableSmashbox, pos, Quaternion.identity);
                GO.name = "Destructable SmashBox";
                break;
            case DESTRUCTABLE_SMASHPILLAR:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Destructables.DestuctableSmashPillar, pos, Quaternion.identity);
                GO.name = "Destructable Pillar";
                break;
            default:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Destructables.DestructableSmashbox, pos, Quaternion.identity);
                // The fallback uses the smashbox prefab but names it "Destructable Box", unlike
                // the "Destructable SmashBox" name of the explicit case.
                GO.name = "Destructable Box";
                break;
        }

        //create container if not exist 
        GameObject collectablesGO = Helpers.GetChildGameObjectByName(this.gameObject, "Physical Objects");
        if (collectablesGO == null)
        {
            collectablesGO = CreateContainer("Physical Objects", Z_DESTRUCTABLES, this.gameObject.transform);
        }

        GameObject containerGo = Helpers.GetChildGameObjectByName(collectablesGO, "Destructables");
        if (containerGo == null)
        {
            containerGo = CreateContainer("Destructables", Z_DESTRUCTABLES, collectablesGO.transform);
        }

        GO.transform.parent = containerGo.transform; //parent

        GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
        return GO;

    }
    //DESTRUCTABLE <--


    public GameObject AddBoulderObject(Vector3 pos, int type)
    {

        // type is used directly as an index into Boulders, with no fallback branch, so it has to
        // be a valid index. Type 2, for example, creates "Boulder (type 2)".
        GameObject GO = (GameObject)Instantiate(this.prefabs.Universal.Destructables.Boulders[type], pos, Quaternion.identity);
        GO.name = "Boulder (type "+ type +")";
        

        //create container if not exist 
        GameObject collectablesGO = Helpers.GetChildGameObjectByName(this.gameObject, "Physical Objects");
        if (collectablesGO == null) {
            collectablesGO = CreateContainer("Physical Objects", Z_DESTRUCTABLES, this.gameObject.transform);
        }

        GameObject containerGo = Helpers.GetChildGameObjectByName(collectablesGO, "Boulders");
        if (containerGo == null) {
            // Boulders container sits at z -5 under Physical Objects.
            containerGo = CreateContainer("Boulders", Z_BOULDERS, collectablesGO.transform);
        }


        GO.transform.parent = containerGo.transform; //parent
        GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
        return GO;

    }

    /// <summary>
    /// The Collectables container is resolved before the switch because apples use it directly, and
    /// coins both nest their own container under it and scan it for ids.
    /// </summary>
    public GameObject AddCollectable(Vector3 pos, int type) {
        //create collectable container if not exist 
        GameObject containerGo = Helpers.GetChildGameObjectByName(this.gameObject, "Collectables");
        if (containerGo == null)
        {
            containerGo = CreateContainer("Collectables", Z_COLLECTABLES, this.gameObject.transform);
        }
        

        // Apple, bad apple and golden apple each go straight into Collectables at its depth; coins
        // take a separate path.
        GameObject GO;
        switch (type)
        {
            case APPLE:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Collectables.Apple, pos, Quaternion.identity);
                GO.name = "Collectable (Apple)";
                GO.transform.parent = containerGo.transform; //parent
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
                break;
            case BAD_APPLE:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Collectables.BadApple, pos, Quaternion.identity);
                GO.name = "Collectable (Bad Apple)";
                GO.transform.parent = containerGo.transform; //parent
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
                break;
            case GOLDEN_APPLE:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Collectables.GoldenApple, pos, Quaternion.identity);
                GO.name = "Collectable (Golden Apple)";
                GO.transform.parent = containerGo.transform; //parent
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
                break;
            case COIN:
                // The Coins lookup is made on this object, while a newly created Coins container
                // is parented under Collectables.
                GameObject coinContainerGo = Helpers.GetChildGameObjectByName(this.gameObject, "Coins");
                if (coinContainerGo == null) {
                    coinContainerGo = CreateContainer("Coins", Z_COLLECTABLES, containerGo.transform);
                }

                GO = (GameObject)Instantiate(this.prefabs.Universal.Collectables.Coin, pos, Quaternion.identity);
                GO.name = "Collectable (Coin)";

                // The id is only assigned when the coin prefab carries a CoinCollectable
                // component; otherwise the coin keeps the plain name.
                CoinCollectable script = GO.GetComponent<CoinCollectable>();
                if (script != null) {
                    // Starts at -1 so that the first coin, with no others found, gets id 0.
                    float highestID = -1;
                    // Scans all of Collectables, Coins included. The new coin is not parented yet,
                    // so it does not count itself. Existing ids 0, 1 and 4 give a highest value of
                    // 4, and the new coin gets 5. GetComponentsInChildren without arguments skips
                    // inactive objects, so their ids are not counted.
                    CoinCollectable[] coins = containerGo.GetComponentsInChildren<CoinCollectable>();
                    foreach (CoinCollectable coinScript in coins) {
                        if (coinScript.id > highestID) {
                            highestID = coinScript.id;
                        }
                    }
                    // The id is one above the highest one found, so numbering continues past gaps
                    // instead of filling them.
                    script.id = highestID + 1;
                    GO.name = "Collectable (Coin) " + script.id;
                }

                // Coins are parented under the Coins container and take its depth, not that of
                // Collectables.
                GO.transform.parent = coinContainerGo.transform; //parent
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, coinContainerGo.transform.position.z); //Z-index;
                break;
            default:
                GO = (GameObject)Instantiate(this.prefabs.Universal.Collectables.Apple, pos, Quaternion.identity);
                GO.name = "Collectable (Apple)";
                GO.transform.parent = containerGo.transform; //parent
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, containerGo.transform.position.z); //Z-index;
                break;
        }

        return GO;
    }



    /// <summary>
    /// Picks a terrain prefab from both type and world and parents it under the Terrain container,
    /// which is created at Z_TERRAIN (-6) on first use.
    /// </summary>
    public GameObject AddTerrainBlock(Vector3 pos, int type) {
        //create terrain container if not exist 
        GameObject containerGo = Helpers.GetChildGameObjectByName(this.gameObject, "Terrain");
        if (containerGo == null) {
            containerGo = CreateContainer("Terrain", Z_TERRAIN, this.gameObject.transform);
        }
        

        // Starts as null: if world is none of the four listed values, REGULAR and CAVES leave it
        // unset and the method returns null.
        GameObject GO = null;
        switch (type)
        {
            case REGULAR:
                // Here the position is set before parenting; since parenting keeps the world
                // position, the result matches the parent-then-position order used elsewhere.
                if (this.world == World.Grass) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.GrassRegular, pos, Quaternion.identity);
                    GO.name = "Regular Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                } else if (this.world == World.Snow) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.SnowRegular, pos, Quaternion.identity);
                    GO.name = "Regular Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                } else if (this.world == World.Sand) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.SandRegular, pos, Quaternion.identity);
                    GO.name = "Regular Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                } else if (this.world == World.Magma) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.MagmaRegular, pos, Quaternion.identity);
                    GO.name = "Regular Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                }
                break;
            case CAVES:
                if (this.world == World.Grass) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.GrassCaves, pos, Quaternion.identity);
                    GO.name = "Caves Terrain (" + this.world.ToString() + ")";
                    // Cave blocks use the absolute z Z_TERRAIN_CAVES (2) instead of the
                    // container's depth, which places them at a different depth than regular
                    // terrain.
                    GO.transform.position = new Vector3(pos.x, pos.y, Z_TERRAIN_CAVES); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                } else if (this.world == World.Snow) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.SnowCaves, pos, Quaternion.identity);
                    GO.name = "Caves Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, Z_TERRAIN_CAVES); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                } else  if (this.world == World.Sand) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.SandCaves, pos, Quaternion.identity);
                    GO.name = "Caves Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, Z_TERRAIN_CAVES); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                } else  if (this.world == World.Magma) {
                    GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.MagmaCaves, pos, Quaternion.identity);
                    GO.name = "Caves Terrain (" + this.world.ToString() + ")";
                    GO.transform.position = new Vector3(pos.x, pos.y, Z_TERRAIN_CAVES); //Z-index;
                    GO.transform.parent = containerGo.transform; //parent
                }
                break;
            // Ice always uses the snow ice prefab, whatever the world, although the name still
            // includes the world value.
            case ICE:
                GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.SnowIce, pos, Quaternion.identity);
                GO.name = "Ice Terrain (" + this.world.ToString() + ")";
                // Offset from the container instead of absolute: a Terrain container at -6 puts
                // ice at -6 + -1 = -7.
                GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z + Z_TERRAIN_ICE); //Z-index;
                GO.transform.parent = containerGo.transform; //parent
                break;
            // Unknown codes give grass regular terrain regardless of world.
            default:
                GO = (GameObject)Instantiate(this.prefabs.TerrainPF.Terrain.GrassRegular, pos, Quaternion.identity);
                GO.name = "Regular Terrain (" + this.world.ToString() + ")";
                GO.transform.position = new Vector3(pos.x, pos.y, containerGo.transform.position.z); //Z-index;
                GO.transform.parent = containerGo.transform; //parent
                break;
        }

        return GO;
    }
    
    
#endregion


#region "Helper Methods"
    /// <summary>
    /// The object initializer sets the world position before the parent, and setting the parent
    /// keeps that world position. As a result the container's world z equals zIndex, even when it
    /// is nested under another container.
    /// </summary>
    private GameObject CreateContainer(string name, int zIndex, Transform tParent)
    {
        return new GameObject
        {
            transform = { position = new Vector3(0, 0, zIndex), parent = tParent },
            name = name      
        };
    }
#endregion

}
