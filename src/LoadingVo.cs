/*
 * Plain holder for loading state shared through LoadingManager.Instance.Vo. LoadProgress is copied
 * straight onto UISlider values, AllUpdateAsset and LoadUpdateAsset are byte totals summed by
 * LoadingManager, and IsLoad is set by SetLoadingObj.
 */
using UnityEngine;

public class LoadingVo
{
    private float _loadProgress;

    private float _allUpdateAsset;

    private float _loadUpdateAsset;

    private bool _isload;

    public LoadingVo()
    { }

    public float LoadProgress
    {
        get
        {
            return _loadProgress;
        }

        set
        {
            _loadProgress = value;
        }
    }

    public float AllUpdateAsset
    {
        get 
        {
            return _allUpdateAsset;
        }

        set 
        {
            _allUpdateAsset = value;
        }
    }

    public float LoadUpdateAsset
    {
        get
        {
            return _loadUpdateAsset;
        }

        set
        {
            _loadUpdateAsset = value;
        }
    }

    public bool IsLoad
    {
        get
        {
            return _isload;
        }

        set
        {
            _isload = value;
        }
    }
}
