/*
 * Prop table: reuses LevelT's single-file loading with PropData and sorts keys by SerialNum.
 */
using System.Net.Mime;
using UnityEngine;
public class PropT : LevelT
{
    public PropT()
    {
        NAME = "PropT";
    }
    public override void Initional(object data)
    {
        Initional<PropData>(data);
        keys.Sort(((object x, object y) => (((PropData)items[x]).SerialNum.CompareTo(((PropData)items[y]).SerialNum))));
        
    }
}
