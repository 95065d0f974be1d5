/*
 * Sets the object to uniform scale _min at Start. Then, while _stop is false, it counts _delay
 * down and, once it is below zero, eases the scale toward _Max each frame.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

    public bool _stop;
    public bool _isLoop;

    public float _min;

    public float _delay=1;

    private float delayTime=1;

    public float _middle = 1;

    public float _Max = 2;

	// Use this for initialization
	void Start () {
        transform.localScale = new Vector3(_min, _min, _min);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!_stop)
        {
            _delay -= Time.deltaTime;
            if (_delay < 0)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(_Max, _Max, _Max), Time.deltaTime);
            }
        }

    }
}
