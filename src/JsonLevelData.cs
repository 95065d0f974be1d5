/*
 * Level record read from a JSON object, adding the size of the level's grid area.
 */
using UnityEngine;
using LitJson;

public class JsonLevelData : BaseLevelData
{


    public int ArrayXNum { set; get; }
    public int ArrayYNum { set; get; }
    public int ArrayNum { set; get; }
    public override void Initional(object data)
    {
        NAME = "LevelData";
        JsonData jdata = (JsonData)data;
        // Only Title is taken from the record's name field; Name is not assigned by this method.
        Title = jdata["名称"].ToString();
        SerialNum = int.Parse(jdata["序号"].ToString());
        ActiveGrade = int.Parse(jdata["开启等级"].ToString());
        DifficultyGrade = int.Parse(jdata["难度等级"].ToString());
        ArrayYNum = int.Parse(jdata["阵列区Y"].ToString());
        ArrayXNum = int.Parse(jdata["阵列区X"].ToString());
        // Cell count of the grid, e.g. 4 rows by 5 columns gives 20.
        ArrayNum = ArrayYNum * ArrayXNum;
    }
    public override void AddValue(string type, object data)
    {
        base.AddValue(type, data);
    }
}
