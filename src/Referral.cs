/*
 * Backs a detail panel that a category button creates and fills with downloadType and the matching
 * category enum. GetFileVo lists one icon file per entry of a package vo. PlaceIcon adds an empty
 * child under grid for each of those files, then lays the grid out again. Both the cancel and
 * download handlers close the panel by destroying its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class Referral : MonoBehaviour
{
    public DownloadType downloadType;

	public ArcardType arcardType;
	public StoryType storyType;
	public VideoType videoType;

    public UILabel title;
    public UIGrid grid;
    public UILabel infomaction;

    public DownloadVo vo;
    // Use this for initialization
    void Start()
    {
    }

    private void PlaceIcon()
    {
        ValnoniaDebug.Log("11");
        List<DownloadFileVo> files = GetFileVo();
        for(int i = 0; i < files.Count; i++)
        {
            // Each child is set to the grid's origin and unit scale, so the UIGrid alone decides
            // where it goes.
            GameObject obj = new GameObject();
            obj.transform.parent = grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
        grid.Reposition();
    }

    private List<DownloadFileVo> GetFileVo()
    {
        List<DownloadFileVo> list = new List<DownloadFileVo>();

        // Card packages contribute each entry's icon, and story packages each entry's
        // iconLittleData; any other vo, including null, gives an empty list.
        if (vo is VRCardPackageDownloadVo)
        {
            VRCardPackageDownloadVo VRCDVo = vo as VRCardPackageDownloadVo;
            for(int i = 0; i < VRCDVo.downloads.Count; i++)
            {
                list.Add(VRCDVo.downloads[i].icon);
            }
        }
        else if (vo is StoryPackageDownloadVo)
        {
            StoryPackageDownloadVo SPDVo = vo as StoryPackageDownloadVo;
            for(int i = 0; i < SPDVo.downloads.Count; i++)
            {
                list.Add(SPDVo.downloads[i].iconLittleData);
            }
        }
        return list;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnCencel()
    {
        // Destroying the panel's root GameObject also removes the children placed under grid.
        Destroy(gameObject);
    }

    public void OnDownload()
    {
        DownloadVo vo = null;
        if (downloadType == DownloadType.Arcard)
        {
        }
        else if (downloadType == DownloadType.Story)
        {
        }
        else if (downloadType == DownloadType.Video)
        {
        }

        Destroy(gameObject);
    }
}
