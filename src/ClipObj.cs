/*
 * Each frame, passes clipObj's position and up direction to the material as cPos and cNormal.
 */
using UnityEngine;

public class ClipObj : MonoBehaviour
{

    public Transform clipObj;
    public Material mat;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        Vector3 pos = this.clipObj.position;
        Vector4 normal = this.clipObj.up;
        // A w of 1 marks a point and a w of 0 marks a direction.
        mat.SetVector("cPos", new Vector4(pos.x, pos.y, pos.z, 1.0f));
        mat.SetVector("cNormal", new Vector4(normal.x, normal.y, normal.z, 0.0f));

    }

}
