// Stand-in for Region_Capture, an Asset-Store AR script that copies the camera picture inside an image target's
// area onto a texture. Here it keeps the image target it is given and the trackable the app reports as seen;
// there is no camera picture, so it captures and draws nothing.
using UnityEngine;
using Vuforia;

public class Region_Capture : MonoBehaviour
{
    public TrackableBehaviour mTrackableBehaviour;
    private GameObject mImageTarget;

    public void SetImageTarget(GameObject imageTarget)
    {
        mImageTarget = imageTarget;
    }
}
