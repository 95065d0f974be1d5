/*
 * Component whose Start and Update callbacks run no code.
 */
using UnityEngine;
using DG.Tweening;

public class PaoTaEffect : MonoBehaviour
{
    void Start()
    {
    }
    
    void Update()
    {

    } 
}
