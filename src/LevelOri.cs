/*
 * Holds a level-activity Hashtable that callers set and read directly through LevelActive.
 */
using System.Collections;

/// <summary>
/// 原身
/// </summary>
public class LevelOri
	{
		private Hashtable levelActive;
		
		public LevelOri ()
		{
		}
		
		public Hashtable LevelActive {
			get {
				return levelActive;
			}
			set {
				this.levelActive = value;
			}
		}
	
	public void SaveMemento()
	{
	}
}
