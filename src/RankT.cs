/*
 * Rank table: reuses LevelT's single-file loading with RankData and sorts keys by RankValue
 * ascending.
 */
using UnityEngine;

public class RankT : LevelT
{
    public RankT()
    {
        NAME = "RankT";
    }
    public override void Initional(object data)
    {
        Initional<RankData>(data);
        keys.Sort(((object x, object y) => (((RankData)items[x]).RankValue.CompareTo(((RankData)items[y]).RankValue))));

    }

}
