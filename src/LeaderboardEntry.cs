/*
 * Holds a read-only snapshot of one player's leaderboard identity. The constructor copies the
 * rider and yak names, the four skin colours, the skin item list and the nationality from
 * PlayerService lookups by id, and the getters only return those stored values.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardEntry
{
    private string _riderName;
    private string _yakName;
    private float _time;
    private int _id;

    private List<YakSkinItem> _skin;

    private Country _nationality;

    /// <summary>
    /// Unlike the other fields, position is public and writable, and it starts at 1 until a caller
    /// overwrites it.
    /// </summary>
    public int position = 1;


    private Color _skincolor;
    private Color _haircolor;
    private Color _furcolor;
    private Color _bonecolor;

    public Color furcolor
    {
        get { return _furcolor; }
    }

    public Color bonecolor
    {
        get { return _bonecolor; }
    }

    public Color haircolor
    {
        get { return _haircolor; }
    }

    public Color skincolor
    {
        get { return _skincolor; }
    }

        public List<YakSkinItem> skin
        {
            get { return _skin; }
        }

        public float time
        {
            get { return _time; }
        }
        public string riderName
        {
            get { return _riderName; }
        }
        public string yakName
        {
            get { return _yakName; }
        }

        public Country nationality
        {
            get { return _nationality; }
        }

        public int id
        {
            get { return _id; }
        }

    /// <summary>
    /// Every lookup uses the same ID, so the entry reflects what PlayerService holds at
    /// construction time; later changes there are not picked up.
    /// </summary>
    public LeaderboardEntry(int ID, Mountain m)
    {

        _id = ID;

        Debug.Log("Get Skin Color: " + ID);
        _skincolor = PlayerService.GetSkinColor(ID);
        _haircolor = PlayerService.GetHairColor(ID);
        _furcolor = PlayerService.GetFurColor(ID);
        _bonecolor = PlayerService.GetBoneColor(ID);
        _riderName = PlayerService.GetRiderName(ID);
        _yakName = PlayerService.GetYakName(ID);
        _skin = PlayerService.GetSkin(ID);
        _nationality = PlayerService.GetNationality(ID);
    }

}
