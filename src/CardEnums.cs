/// <summary>
/// Lists card sets for scanning, storybooks, downloads and menu panels. ArcardType holds each set
/// twice, with the C_ copies five values above their base, so Fruit is 2 and C_Fruit is 7. The
/// other card enums share these names but not always their order.
/// </summary>
public enum ArcardType
{
    Animal1,
    Animal2,
    Fruit,
    Vegtable,
    Vehecle,
    C_Animal1,
    C_Animal2,
    C_Fruit,
    C_Vegtable,
    C_Vehecle
}

public enum QuanquanshuType
{
    Animal1,
    Animal2,
    Fruit,
    Vegtable,
    Vehecle
}

public enum TuseType
{
    Animal1,
    Animal2,
    Fruit,
    Vegtable,
    Vehecle
}

public enum TrackObjectType
{
    /// <summary>
    /// Fruit comes first here, so casting Animal1 (0) from the other card enums gives Fruit.
    /// </summary>
    Fruit,
    Animal,
    Animal2,
    Vegtables,
    Vehecle
}

public enum StoryType
{
    Story0,
    Story1,
    Story2,
    Story3,
    Story4,
    Story5,
    Story6
}

public enum DownloadType
{
    Game,
    Arcard,
    Story,
    Video,
    ArcardPack,
    StoryPack,
    VideoPack
}

public enum DownPanel
{
    downPanel_all,
    downPanel_model
}

public enum LoadModelType
{
    NoBundle,
    NoResource,
    HadResouce
}

public enum PanelOfMyAR
{
    PanelKind,
    panelCollect,
    panelType
}

public enum PanelType
{
    all,
    kind,
    type,
    collection,
    none
}

public enum PrefabID
{
    PrefabID_MainMenuUI,
    PrefabID_PanelAll,
    PrefabID_PanelCollection,
    PrefabID_PanelKind,
    PrefabID_PanelType,
    PrefabID_BookListItem,
    PrefabID_BookListOfKind,
    PrefabID_TypeButton
}
