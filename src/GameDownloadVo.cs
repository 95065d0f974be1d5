/// <summary>
/// Adds nothing, so every progress member returns the DownloadVo default.
/// </summary>
public class GameDownloadVo : DownloadVo
{

    public GameDownloadVo()
    {

    }

}
