/*
 * Holds an answer round's coin total and answer count, both starting at zero.
 */
using UnityEngine;

public class AnsGameData
{

    public int AnsCoins;

    public int AnsCount;

    public AnsGameData()
    {
        AnsCoins = 0;
        AnsCount = 0;
    }
}
