/*
 * Replays the cached Animation's default clip on every enable, if one exists.
 */
using UnityEngine;

public class FinishAllAnimation : MonoBehaviour {

    Animation animation;
    void Awake()
    {
        animation = GetComponent<Animation>();
    }
	void OnEnable () {
        if (animation)
        {
            animation.Play();
        }
	}
	
}
