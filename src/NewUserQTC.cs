/*
 * New-user question table: reuses LevelT's single-file loading with QuesCData and sorts keys by
 * indexed.
 */
using UnityEngine;

public class NewUserQTC : LevelT
{
    public NewUserQTC()
    {
        NAME = "NewUserQTC";
    }
    public override void Initional(object data)
    {
        Initional<QuesCData>(data);
        keys.Sort(((object x, object y) => (((QuesCData)items[x]).indexed.CompareTo(((QuesCData)items[y]).indexed))));
    }
}
