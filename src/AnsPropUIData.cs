/*
 * Extends AnsUIbaseData with a box Transform reference.
 */
using UnityEngine;

public class AnsPropUIData : AnsUIbaseData {
    public   Transform box;
}
