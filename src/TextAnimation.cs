/*
 * Animates a label as defaultText followed by 1 to pointNuber dots. One dot is added each
 * intervalTime seconds, and the count wraps back to one. Nothing changes while the label is
 * inactive in the hierarchy or IsRunning is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class TextAnimation : MonoBehaviour {
    int dotCount;
    float timer = 0;
    float intervalTime = 1f;
    UILabel matchText;
    public string defaultText="正在寻找对手";

    public bool _isRunning = true;
    public int pointNuber=5;
    public bool IsRunning {
        get {
            return _isRunning;
        }

        set {
            _isRunning = value;
        }
    }

    // Use this for initialization
    void Start() {
        matchText = GetComponent<UILabel>();
    }
    void doAnimation() {
        matchText.text =defaultText;
        dotCount++;
        // With pointNuber 5, the dots go 1, 2, 3, 4, 5, then back to 1.
        if (dotCount > pointNuber) {
            dotCount = 1;
        }
        for (int i = 0; i < dotCount; i++) {
            matchText.text += ".";
        }
    }
    IEnumerator PlayAnimation() {
        yield return new WaitForSeconds(0.5f);
    }
    // Update is called once per frame
    void Update() {
        if (!matchText.gameObject.activeInHierarchy) {
            return;
        }
        if (!IsRunning) {
            return;
        }

        timer += Time.deltaTime;
        // The timer resets to zero rather than subtracting the interval, so any overshoot past one
        // second is dropped.
        if (timer >= intervalTime) {
            doAnimation();
            timer = 0;
        }
    }
}
