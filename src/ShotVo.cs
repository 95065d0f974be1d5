using UnityEngine;

public class ShotVo {
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> main UI active.
	/// </summary>
	/// <value><c>true</c> if main UI active; otherwise, <c>false</c>.</value>
	private bool _mainUIActive;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> photo UI active.
	/// </summary>
	/// <value><c>true</c> if photo UI active; otherwise, <c>false</c>.</value>
	private bool _photoUIActive;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> bottom mask active.
	/// </summary>
	/// <value><c>true</c> if bottom mask active; otherwise, <c>false</c>.</value>
	private bool _bottomMaskActive;
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> photo frame active.
	/// </summary>
	/// <value><c>true</c> if photo frame active; otherwise, <c>false</c>.</value>
	private bool _photoFrameActive;

	/// <summary>
	/// Gets or sets the tex.
	/// </summary>
	/// <value>The tex.</value>
	private Texture2D _tex;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> main UI active.
	/// </summary>
	/// <value><c>true</c> if main UI active; otherwise, <c>false</c>.</value>
	public bool MainUIActive {
		get {
			return this._mainUIActive;
		}
		set {
			_mainUIActive = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> photo UI active.
	/// </summary>
	/// <value><c>true</c> if photo UI active; otherwise, <c>false</c>.</value>
	public bool PhotoUIActive {
		get {
			return _photoUIActive;
		}
		set {
			_photoUIActive = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> bottom mask active.
	/// </summary>
	/// <value><c>true</c> if bottom mask active; otherwise, <c>false</c>.</value>
	public bool BottomMaskActive {
		get {
			return _bottomMaskActive;
		}
		set {
			_bottomMaskActive = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ShotVo"/> photo frame active.
	/// </summary>
	/// <value><c>true</c> if photo frame active; otherwise, <c>false</c>.</value>
	public bool PhotoFrameActive {
		get {
			return _photoFrameActive;
		}
		set {
			_photoFrameActive = value;
		}
	}

	/// <summary>
	/// Gets or sets the tex.
	/// </summary>
	/// <value>The tex.</value>
	public Texture2D Tex {
		get {
			return _tex;
		}
		set {
			_tex = value;
		}
	}
}
