/*
 * An empty MonoBehaviour: Start and Update have no bodies.
 */
using UnityEngine;

public class LevelLInit : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
