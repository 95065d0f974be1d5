/*
 * Maps each PrefabID to its prefab name in one static table shared by all callers. Indexing it
 * with an ID that is not listed throws.
 */
using System.Collections.Generic;

public class UIResourceDefine 
{
    public static Dictionary<PrefabID, string> GamePrefabPath = new Dictionary<PrefabID, string>
    {
        {PrefabID.PrefabID_MainMenuUI,"MainMenuUI"},
        {PrefabID.PrefabID_PanelAll,"Panel_All" },
        {PrefabID.PrefabID_PanelCollection,"Panel_Collection" },
        {PrefabID.PrefabID_PanelKind,"Panel_Kind" },
        {PrefabID.PrefabID_PanelType,"Panel_Type" },
        {PrefabID.PrefabID_BookListItem,"BookListItem" },
        {PrefabID.PrefabID_BookListOfKind,"BookListOfKind" },
        {PrefabID.PrefabID_TypeButton,"TypeButton" },
    };

}
