/*
 * Holds one shared integer constant, 100000.
 */
using UnityEngine;

class general
{
	public const int MAXNUM = 100000;
}
