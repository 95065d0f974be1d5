/*
 * Empty class with only a parameterless constructor.
 */
using UnityEngine;

public class AnsDataHandle {

	public AnsDataHandle(){

	}
}
