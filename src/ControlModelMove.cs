/*
 * Lets the user drag a model with the mouse: on a press over its collider, it follows the pointer
 * at constant screen depth until the button is released.
 */
using UnityEngine;
using System.Collections;

public class ControlModelMove : MonoBehaviour {

    //储存上个目标
    public Transform oldTarget;
    //储存上个位置
    public Vector3 oldPos;
    
    private float minDis = 0.5f;
	// Use this for initialization
	void Start () {
        oldPos = transform.localPosition;
	}
	// Update is called once per frame
	void Update () {
	
	}

    public void OnMouseOver()
    {
        
    }

    public void OnMouseUp()
    {
        print("mouse up");
    }

    IEnumerator OnMouseDown()
    {
        // The model's screen depth is fixed at the moment of the press. The offset keeps the
        // grabbed point under the cursor instead of snapping the model's origin to it.
        Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);

        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(
            new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
        Debug.Log("mousePosition " + Input.mousePosition);

        // Because OnMouseDown is a coroutine, this loop moves the model once per fixed update
        // until the left button is released.
        while (Input.GetMouseButton(0))
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
            Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            transform.position = CurPosition;
            
            yield return new WaitForFixedUpdate();
        }
    }
}
