/*
 * Creates UI images from strings made of a Resources sprite path followed by four single-digit
 * characters: width, height, column and row. Each string instantiates the Resources "Image" prefab
 * under the parent and sizes its RectTransform and BoxCollider to the width and height. It then
 * places the image on the grid, names it after the last path segment and loads its sprite.
 * SetImageToCanvas handles an array and SetIconToCanvas handles one string.
 */
using UnityEngine;

public class SetImage : MonoBehaviour {
    /// <summary>
    /// 最开始显示时创建的所有ui
    /// </summary>
    /// <param name="information"></param>
    public void SetImageToCanvas(string[] information, Transform father, object data)
    {
        for (int i = 0; i < information.Length; i++)
        {
            char[] tempChar = information[i].ToCharArray();
            int n = tempChar.Length;
            float size_x = 0, size_y = 0, position_x = 0, position_y = 0;
            if (n >= 5)
            {
                // Each digit becomes its number by subtracting '0', so only 0 to 9 can be
                // expressed; "Icons/a2311" gives size 2x3 at column 1, row 1.
                size_x = tempChar[n - 4] - '0';
                size_y = tempChar[n - 3] - '0';
                position_x = tempChar[n - 2] - '0';
                position_y = tempChar[n - 1] - '0';
            }
            // The path is everything before the four trailing digits.
            string iconPath = information[i].Remove(n - 4, 4);
            GameObject TempImage = (GameObject)Instantiate(Resources.Load("Image"));
            TempImage.transform.SetParent(father);
            TempImage.transform.localRotation = Quaternion.identity;
            TempImage.transform.localScale = Vector3.one;
            TempImage.GetComponent<RectTransform>().sizeDelta = new Vector2(size_x, size_y);
            // Centers the image on its cells, then shifts it by -1.5 and +1.5. For the 2x3 example
            // at column 1, row 1: x = 1 + 1 - 1 - 1.5 = -0.5 and y = -(1.5 + 0) + 1.5 = 0.
            float position_final_x = size_x / 2 + position_x - 1;
            float position_final_y = -(size_y / 2 + position_y - 1);
            TempImage.transform.localPosition = new Vector3(position_final_x - 1.5f, position_final_y + 1.5f, 0);
            string[] tempStr = iconPath.Split('/');
            TempImage.name = tempStr[tempStr.Length - 1];
            TempImage.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(iconPath);
            TempImage.GetComponent<BoxCollider>().size = new Vector3(size_x, size_y, 0.01f);
        }
    }
    public void SetIconToCanvas(string information, Transform father, object data)
    {
        char[] tempChar = information.ToCharArray();
        int n = tempChar.Length;
        float size_x = 0, size_y = 0, position_x = 0, position_y = 0;
        if (n >= 5)
        {
            size_x = tempChar[n - 4] - '0';
            size_y = tempChar[n - 3] - '0';
            position_x = tempChar[n - 2] - '0';
            position_y = tempChar[n - 1] - '0';
        }
        string iconPath = information.Remove(n - 4, 4);
        GameObject TempImage = (GameObject)Instantiate(Resources.Load("Image"));
        TempImage.transform.SetParent(father);
        TempImage.transform.localRotation = Quaternion.identity;
        TempImage.transform.localScale = Vector3.one;
        TempImage.GetComponent<RectTransform>().sizeDelta = new Vector2(size_x, size_y);
        float position_final_x = size_x / 2 + position_x - 1;
        float position_final_y = -(size_y / 2 + position_y - 1);
        TempImage.transform.localPosition = new Vector3(position_final_x - 1.5f, position_final_y + 1.5f, 0);
        string[] tempStr = iconPath.Split('/');
        TempImage.name = tempStr[tempStr.Length - 1];
        TempImage.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(iconPath);
        TempImage.GetComponent<BoxCollider>().size = new Vector3(size_x, size_y, 0.01f);
    }
}
