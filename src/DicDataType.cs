/*
 * One banner's image address, click-through link and local file name.
 */
using UnityEngine;

public class DicDataType
{
    public string pic;
    public string link;
    public string name;
}
