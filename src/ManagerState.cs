/*
 * Empty Start and Update on a class that is not a MonoBehaviour, so Unity never calls them.
 */
using UnityEngine;

public class ManagerState
{

    void Start()
    {

    }

    void Update()
    {

    }
}
