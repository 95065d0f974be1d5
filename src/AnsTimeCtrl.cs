/*
 * Names timer operations for answer rounds, numbered upward from 2101.
 */
using UnityEngine;

public enum AnsTimeCtrl
{
    AddTimer = 2101,
    RemoteUpdateTimer,
    SingleUpdateTimer,
    GetTimer,
    GetQDTimer,
    GetAllQDTimer
}
