/*
 * Animates forms opening and closing from a lazily created singleton component. OpenForm and
 * CloseForm only record the form and its direction in a dictionary. Each frame, Update steps the x
 * scale by deltaTime/duration toward 1 or 0 and writes it to x and y. Once a form arrives, its
 * entry is dropped; a closed form is also hidden and reset to scale one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 表单的打开/关闭缩放动画：打开时从 0 放大到原大小，关闭时缩小到 0 后隐藏
/// </summary>
public class FormScale : MonoBehaviour
{
    static FormScale instance;

    public static FormScale Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("FormScale").AddComponent<FormScale>();
            return instance;
        }
    }

    public float duration = 0.2f;

    // 正在缩放的表单：true 为打开，false 为关闭
    Dictionary<Transform, bool> forms = new Dictionary<Transform, bool>();

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void OpenForm(Transform form)
    {
        if (form == null)
            return;
        form.localScale = Vector3.zero;
        form.gameObject.SetActive(true);
        forms[form] = true;
    }

    public void CloseForm(Transform form)
    {
        if (form == null)
            return;
        forms[form] = false;
    }

    void Update()
    {
        if (forms.Count == 0)
            return;
        // A duration of 0 or less makes the step 1, so the form finishes in one frame; with 0.2 s
        // at 60 fps the step is about 0.083, so a form takes about 12 frames.
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        // Iterates a copy of the keys because entries are removed inside the loop.
        foreach (Transform form in new List<Transform>(forms.Keys))
        {
            bool open = forms[form];
            if (form == null)
            {
                forms.Remove(form);
                continue;
            }
            float s = Mathf.Clamp01(form.localScale.x + (open ? step : -step));
            form.localScale = new Vector3(s, s, 1f);
            if (open && s >= 1f)
            {
                forms.Remove(form);
            }
            else if (!open && s <= 0f)
            {
                form.gameObject.SetActive(false);
                form.localScale = Vector3.one;
                forms.Remove(form);
            }
        }
    }
}
