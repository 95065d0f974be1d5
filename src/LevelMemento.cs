/*
 * Stores the Hashtable given at construction and exposes it only through a getter.
 */
using System.Collections;

/// <summary>
/// 备忘录
/// </summary>
public class LevelMemento
{
	private Hashtable levelActive;
	public LevelMemento(Hashtable map)
	{
		levelActive = map;
	}
	public Hashtable LevelActive {
		get {
			return levelActive;
		}
	}
}
