/// <summary>
/// 原身发起人
/// </summary>
public class LevelCaretaker
	{
		/// <summary>
		/// Holds one LevelMemento; setting Memento replaces the previous one.
		/// </summary>
		private LevelMemento memento;

		public LevelCaretaker ()
		{
		}

		public LevelMemento Memento {
			get {
				return memento;
			}
			set {
			memento = value;
			}
	}
}
