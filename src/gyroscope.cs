/*
 * Turns this object with the device attitude when a gyroscope is present, and with the Horizontal
 * and Vertical axes otherwise. With a gyroscope, Update eases the stored rotation toward
 * Input.gyro.attitude by deltaTime times speed, negates X and Y, and adds a 90 degree world X
 * turn. Without one, it rotates in local space and keeps the cursor visible and unlocked.
 */
using UnityEngine;

public class gyroscope : MonoBehaviour
{

    public float speed = 10;

    bool draw;
    bool gyinfo;
    Gyroscope go;
    Quaternion pos;

    void Start()
    {
        gyinfo = SystemInfo.supportsGyroscope;
        go = Input.gyro;
        go.enabled = true;
        pos = Quaternion.identity;
    }

    void Update()
    {

        if (gyinfo)
        {
            pos = Quaternion.Slerp(pos, go.attitude, Time.deltaTime * speed);
            Vector3 eular = pos.eulerAngles;
            eular = new Vector3(-eular.x, -eular.y, eular.z);
            transform.eulerAngles = eular;
            transform.Rotate(Vector3.right * 90, Space.World);
            draw = false;
        }
        else
        {
            draw = true;
            float h = Input.GetAxis("Horizontal");
            float v = Input.GetAxis("Vertical");

            transform.Rotate(new Vector3(-v, h, 0), Space.Self);
            if (!Cursor.visible)
                Cursor.visible = true;
            if (Cursor.lockState != CursorLockMode.None)
                Cursor.lockState = CursorLockMode.None;
        }
    }

    void OnDestroy()
    {
        go.enabled = false;
    }
}
