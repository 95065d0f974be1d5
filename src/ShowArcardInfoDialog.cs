/*
 * Holds a StoryType value set on the component; its Start and Update do nothing.
 */
using UnityEngine;

public class ShowArcardInfoDialog : MonoBehaviour
{
    public StoryType type;

    // Use this for initialization
    void Start()
    {
    }

    
    // Update is called once per frame
    void Update()
    {

    }

}
