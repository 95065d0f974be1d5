/*
 * Holds a file name and two flags recording whether writing and reading that file succeeded; the
 * properties only get and set their fields, with no checks.
 */
using UnityEngine;

public class ConfigVo
{
	// private field
	private bool _isWriteSuccess;
	private bool _isReadSuccess;
	private string _fileName;

	// Constructor
	public ConfigVo ()
	{
	}
	
	// Property
	public bool IsWriteSuccess {
		get{
			return _isWriteSuccess;
		}
		set{
			_isWriteSuccess = value;
		}
	}
	
	public bool IsReadSuccess {
		get{
			return _isReadSuccess;
		}
		set{
			_isReadSuccess = value;
		}
	}

		public string FileName {
				get {
						return this._fileName;
				}
				set {
						_fileName = value;
				}
		}
}
