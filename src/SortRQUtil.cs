/*
 * SortUtil with no changes; its Awake only runs the base render-queue update.
 */
using UnityEngine;

/// <summary>
/// Sort by render queue.
/// </summary>
public class SortRQUtil : SortUtil
{
	protected override void Awake ()
	{
	    base.Awake();
	}
}
