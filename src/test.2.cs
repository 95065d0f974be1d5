/*
 * An empty MonoBehaviour that exposes one GameObject field; Start and Update do nothing.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public GameObject text;
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
