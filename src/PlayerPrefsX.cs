/*
 * Stores Vector3s and arrays of bools, ints, floats and strings in Unity PlayerPrefs. Each array
 * is joined into one string under its key and split back on read. Numbers and bools use '|' as the
 * separator; strings use ',' unless a separator is passed. Setters return false for an empty
 * array, since nothing is written, and also when PlayerPrefs.SetString throws. Getters return an
 * empty array for a missing key, or, in the overloads that take defaults, defaultSize copies of
 * defaultValue.
 */
using UnityEngine;
using System;
using System.Text;

public static class PlayerPrefsX {

	#region Vector3s
	/// <summary>
	/// Stored as a three-element float array, so (1, 2, 3) becomes "1|2|3".
	/// </summary>
	public static bool SetVector3(string key, Vector3 vector) {
		return SetFloatArray(key, new float[3] { vector.x,vector.y,vector.z});
	}
	
	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		
		// A missing key yields an empty array and so Vector3.zero; a stored array longer than
		// three only uses its first three values.
		if (floatArray.Length < 3 ) {
			return Vector3.zero;
		}
		
		var vector = new Vector3(floatArray[0],floatArray[1],floatArray[2]);
		
		return vector;
	}
	#endregion


	#region bools
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		if (boolArray.Length == 0) {
			return false;
		}
		
		StringBuilder stringArray = new StringBuilder();
		// Appends every element but the last with a trailing '|', then the last alone, so {true,
		// false} is stored as "True|False" with no separator at the end.
		for (int i = 0; i < boolArray.Length - 1; i++){
			stringArray.Append(boolArray[i]).Append("|");
		}
		stringArray.Append(boolArray[boolArray.Length-1]);
		try{
			PlayerPrefs.SetString(key, stringArray.ToString());
		}
		catch(Exception) {
			return false;
		}
		return true;
	}
	
	public static bool[] GetBoolArray(string key) {
		
		if( PlayerPrefs.HasKey(key) ) {
			// Split gives one entry per separator plus one, so "True|False" yields two bools.
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] boolArray = new bool[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				boolArray[i] = Convert.ToBoolean(stringArray[i]);
			}
			return boolArray;
		}
		else {
			return new bool[0];
		}
	}
	
	/// <summary>
	/// The default array is built only when the key is absent; a stored array of any other length
	/// is returned as it is.
	/// </summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		
		if( PlayerPrefs.HasKey(key) ) {
			return GetBoolArray(key);
		}
		else {
			bool[] boolArray = new bool[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				boolArray[i] = defaultValue;
			}
			return boolArray;
		}
	}
	
	#endregion


	#region ints
	public static bool SetIntArray(string key, params int[] intArray) {
		if (intArray.Length == 0) {
			return false;
		}
		
		StringBuilder stringArray = new StringBuilder();
		// Same format as the bool array, so {1, 2, 3} is stored as "1|2|3".
		for (int i = 0; i < intArray.Length - 1; i++){
			stringArray.Append(intArray[i]).Append("|");
		}
		stringArray.Append(intArray[intArray.Length-1]);
		try{
			PlayerPrefs.SetString(key, stringArray.ToString());
		}
		catch(Exception) {
			return false;
		}
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		
		if( PlayerPrefs.HasKey(key) ) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] intArray = new int[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				// Each piece is parsed with Convert.ToInt32, so a piece that is not an integer
				// throws instead of returning a partial array.
				intArray[i] = Convert.ToInt32(stringArray[i]);
			}
			return intArray;
		}
		else {
			return new int[0];
		}
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		
		if( PlayerPrefs.HasKey(key) ) {
			return GetIntArray(key);
		}
		else {
			int[] intArray = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				intArray[i] = defaultValue;
			}
			return intArray;
		}
	}

	#endregion


	#region floats
	
	public static bool SetFloatArray(string key, params float[] floatArray) {
		if (floatArray.Length == 0) {
			return false;
		}
		
		StringBuilder stringArray = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++){
			// Append(float) and Convert.ToSingle both use the current culture, so a decimal comma
			// such as "1,5" still round-trips because '|' is the separator.
			stringArray.Append(floatArray[i]).Append("|");
		}
		stringArray.Append(floatArray[floatArray.Length-1]);
		try{
			PlayerPrefs.SetString(key, stringArray.ToString());
		}
		catch(Exception) {
			return false;
		}
		return true;
	}
	
	public static float[] GetFloatArray(string key) {
		
		if( PlayerPrefs.HasKey(key) ) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] floatArray = new float[stringArray.Length];
			for (int i = 0; i < stringArray.Length; i++) {
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			}
			return floatArray;
		}
		else {
			return new float[0];
		}
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		
		if( PlayerPrefs.HasKey(key) ) {
			return GetFloatArray(key);
		}
		else {
			float[] floatArray = new float[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				floatArray[i] = defaultValue;
			}
			return floatArray;
		}
	}
	
	#endregion


	#region strings
	/// <summary>
	/// Joined with the given separator, so an element that contains that separator comes back as
	/// more than one element.
	/// </summary>
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if (stringArray.Length == 0) {
			return false;
		}
		
		try{
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch(Exception) {
			return false;
		}
		return true;
	}
	
	public static bool SetStringArray(string key, params string[] stringArray) {
		// Uses ',' as the separator, so values holding commas are split apart when read with the
		// matching getter.
		if (!SetStringArray(key, ","[0],stringArray)) {
			return false;
		}
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		
		if( PlayerPrefs.HasKey(key) ) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		else {
			return new string[0];
		}
	}
	
	public static string[] GetStringArray(string key) {
		
		if( PlayerPrefs.HasKey(key) ) {
			return PlayerPrefs.GetString(key).Split(","[0]);
		}
		else {
			return new string[0];
		}
	}
	
	/// <summary>
	/// With the key present, the stored string is split and defaultSize is ignored.
	/// </summary>
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		
		if( PlayerPrefs.HasKey(key) ) {
			return PlayerPrefs.GetString(key).Split(separator);
		}
		else {
			string[] stringArray = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				stringArray[i] = defaultValue;
			}
			return stringArray;
		}
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		
		return GetStringArray(key, ","[0], defaultValue, defaultSize);
	}

	#endregion
}
