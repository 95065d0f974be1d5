/*
 * Pages the carousel with NGUI's SpringPanel. Every 3 seconds the target moves one banner width
 * left, and after the last banner it jumps back to zero. Any touch that is held or dragged resets
 * the paging timer and the 20-second timer, which hides the panel when it runs out.
 */
using UnityEngine;

public class ClickTest : MonoBehaviour
{
    private float time;
    private float closeTime;
    public GameObject anchor;
    // 此处为贴图的宽度
    private int width = 832;
    private string touchStep = string.Empty;

    void Start()
    {
        time = Time.time;
        closeTime = Time.time;
    }

    void Update()
    {
        // The first child is the grid that holds the banners.
        int childCount = transform.GetChild(0).childCount;

        if (Time.time - time > 3)
        {
            Vector3 targetPosition = transform.GetComponent<SpringPanel>().target;

            if (childCount != 0 && (targetPosition.x != -(width * (childCount - 1))))
            {
                targetPosition = new Vector3(targetPosition.x - width, targetPosition.y, targetPosition.z);
                transform.GetComponent<SpringPanel>().target = targetPosition;

                if (targetPosition.x < -(width * (childCount - 1)))
                {
                    transform.GetComponent<SpringPanel>().target = new Vector3(-(width * (childCount - 1))
                        , targetPosition.y, targetPosition.z);
                    // The clamped target is shown and the timer restarted before returning.
                    transform.GetComponent<SpringPanel>().enabled = true;
                    time = Time.time;
                    return;
                }
            }
            else
            {
                transform.GetComponent<SpringPanel>().target = Vector3.zero;
            }

            transform.GetComponent<SpringPanel>().enabled = true;
            time = Time.time;
        }

        if (Time.time - closeTime > 20.0f)
        {
            anchor.SetActive(false);
        }

        // Only a held or dragging touch counts as activity.
        if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary))
        {
            time = Time.time;
            closeTime = Time.time;
        }
    }
}
