/*
 * Level fields shared by the JSON and XML level readers.
 */
using UnityEngine;

public class BaseLevelData : IData
{
    public string Name { set; get; }
    public string Title { set; get; }
    public int SerialNum { set; get; }
    public int ActiveGrade { set; get; }
    public int DifficultyGrade { set; get; }
}
