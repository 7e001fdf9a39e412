/*
 * Stores vectors, arrays, lists and string arrays in PlayerPrefs by turning each one into a single
 * string under the given key. Numbers and bools are written with ToString and joined by '|'.
 * Strings are joined by a chosen separator that defaults to a newline. Every setter calls
 * PlayerPrefs.Save straight away. An empty collection deletes the key instead, so a later getter
 * treats it as absent. Getters split the stored string and parse each piece. When the key is
 * missing they return an empty collection, or, in the overloads that take defaultValue and
 * defaultSize, a collection filled with the default. Reading a key with a different element type
 * or separator from the one it was written with can throw FormatException on pieces that do not
 * parse.
 */
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System;



/// <summary>
/// PlayerPrefs扩展，无两个维度相同的存储方式，全局唯一引用，避免曲解调用
/// </summary>
public static class PlayerPrefsX {
	/// <summary>
	/// 存储一个Vector3类型
	/// </summary>
	/// <param name="key"></param>
	/// <param name="vector"></param>
	/// <returns></returns>
	public static bool SetVector3(string key, Vector3 vector) {
		// Stored as a three-element float array, so the components come back in x, y, z order from
		// GetFloatArray on the same key.
		return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
	}
	/// <summary>
	/// 获得一个Vector3类型
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		// An absent key gives an empty array and ends up here, as does any stored list shorter
		// than three. Elements beyond the third are ignored.
		if (floatArray.Length < 3) {
			return Vector3.zero;
		}
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
	/// <summary>
	/// 存储bool数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="boolArray"></param>
	/// <returns></returns>
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		// An empty array deletes the key and counts as success. This includes a call that passes
		// no values after key.
		if (boolArray.Length == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		} else {
			StringBuilder stringBuilder = new StringBuilder();
			int i;
			// The loop stops one element short so the last value is appended without a trailing
			// '|'. For true, false, true it builds True|False|True, which Convert.ToBoolean reads
			// back without regard to case.
			for (i = 0; i < boolArray.Length - 1; i++) {
				stringBuilder.Append(boolArray[i].ToString()).Append("|");
			}
			stringBuilder.Append(boolArray[i]);
			try {
				PlayerPrefs.SetString(key, stringBuilder.ToString());
				PlayerPrefs.Save();
			} catch (Exception) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// 获得bool数组
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static bool[] GetBoolArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			// Each '|'-separated piece becomes one element, so the array length matches the number
			// of values written.
			string[] str = PlayerPrefs.GetString(key).Split('|');
			bool[] value = new bool[str.Length];
			for (int i = 0; i < str.Length; i++) {
				value[i] = Convert.ToBoolean(str[i]);
			}
			return value;
		} else {
			return new bool[0];
		}
	}
	/// <summary>
	/// 获得bool数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <returns></returns>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		// The defaults apply only when the key is missing. A stored value is returned at its
		// stored length, whatever defaultSize is.
		if (PlayerPrefs.HasKey(key)) {
			return GetBoolArray(key);
		} else {
			bool[] boolArray = new bool[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				boolArray[i] = defaultValue;
			}
			return boolArray;
		}
	}
	/// <summary>
	/// 存储int数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="intArray"></param>
	/// <returns></returns>
	public static bool SetIntArray(string key, params int[] intArray) {
		if (intArray.Length == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		// For 3, 5, 8 this builds 3|5|8. i is declared outside the loop so the final element can
		// be appended after it.
		for (i = 0; i < intArray.Length - 1; i++) {
			stringBuilder.Append(intArray[i].ToString()).Append("|");
		}
		stringBuilder.Append(intArray[i]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
			PlayerPrefs.Save();
		} catch (Exception) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获得int数组
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static int[] GetIntArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] str = PlayerPrefs.GetString(key).Split('|');
			int[] value = new int[str.Length];
			for (int i = 0; i < str.Length; i++) {
				// Convert.ToInt32 throws on any piece that is not an integer, such as a value
				// written by SetFloatArray under the same key.
				value[i] = Convert.ToInt32(str[i]);
			}
			return value;
		} else {
			return new int[0];
		}
	}
	/// <summary>
	/// 获得int数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <returns></returns>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		} else {
			int[] intArray = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				intArray[i] = defaultValue;
			}
			return intArray;
		}
	}
	/// <summary>
	/// 存储int List
	/// </summary>
	/// <param name="key"></param>
	/// <param name="intList"></param>
	/// <returns></returns>
	public static bool SetIntList(string key, List<int> intList) {
		// Uses the same format as SetIntArray, so a key written here can be read with GetIntArray,
		// and the other way round.
		if (intList.Count == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		for (i = 0; i < intList.Count - 1; i++) {
			stringBuilder.Append(intList[i].ToString()).Append("|");
		}
		stringBuilder.Append(intList[i]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
			PlayerPrefs.Save();
		} catch (Exception) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Writes the same '|'-joined text as SetFloatArray, and deletes the key for an empty list.
	/// </summary>
	public static bool SetFloatList(string key, List<float> floatList)
	{
		if (floatList.Count == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		for (i = 0; i < floatList.Count - 1; i++) {
			stringBuilder.Append(floatList[i].ToString()).Append("|");
		}
		stringBuilder.Append(floatList[i]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
			PlayerPrefs.Save();
		} catch (Exception) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获得int List
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static List<int> GetIntList(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] str = PlayerPrefs.GetString(key).Split('|');
			List<int> value = new List<int>();
			for (int i = 0; i < str.Length; i++) {
				value.Add(Convert.ToInt32(str[i]));
			}
			return value;
		} else {
			return new List<int>();
		}
	}
	/// <summary>
	/// Reads the text written by SetFloatList or SetFloatArray, parsing each piece with
	/// float.Parse. A missing key gives an empty list.
	/// </summary>
	public static List<float> GetFloatList(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] str = PlayerPrefs.GetString(key).Split('|');
			List<float> value = new List<float>();
			for (int i = 0; i < str.Length; i++) {
				value.Add(float.Parse(str[i]));
			}
			return value;
		} else {
			return new List<float>();
		}
	}
	/// <summary>
	/// 获得int List
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <returns></returns>
	public static List<int> GetIntList(string key, int defaultValue, int defaultSize) {
		// As in the array overloads, defaultSize copies of defaultValue are built only when the
		// key is missing.
		if (PlayerPrefs.HasKey(key)) {
			return GetIntList(key);
		} else {
			List<int> intList = new List<int>();
			for (int i = 0; i < defaultSize; i++) {
				intList.Add(defaultValue);
			}
			return intList;
		}
	}
	/// <summary>
	/// 存储bool List
	/// </summary>
	/// <param name="key"></param>
	/// <param name="intList"></param>
	/// <returns></returns>
	public static bool SetBoolList(string key, List<bool> intList) {
		// Writes the same True|False text as SetBoolArray, so either bool getter can read it.
		if (intList.Count == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		for (i = 0; i < intList.Count - 1; i++) {
			stringBuilder.Append(intList[i].ToString()).Append("|");
		}
		stringBuilder.Append(intList[i]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
			PlayerPrefs.Save();
		} catch (Exception) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获得bool List
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static List<bool> GetBoolList(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] str = PlayerPrefs.GetString(key).Split('|');
			List<bool> value = new List<bool>();
			for (int i = 0; i < str.Length; i++) {
				value.Add(Convert.ToBoolean(str[i]));
			}
			return value;
		} else {
			return new List<bool>();
		}
	}
	/// <summary>
	/// 获得bool List
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <returns></returns>
	public static List<bool> GetBoolList(string key, bool defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetBoolList(key);
		} else {
			List<bool> floatList = new List<bool>();
			for (int i = 0; i < defaultSize; i++) {
				floatList.Add(defaultValue);
			}
			return floatList;
		}
	}
	/// <summary>
	/// 存储float数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="floatArray"></param>
	/// <returns></returns>
	public static bool SetFloatArray(string key, params float[] floatArray) {
		// Also used by SetVector3. An empty array deletes the key.
		if (floatArray.Length == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i;
		for (i = 0; i < floatArray.Length - 1; i++) {
			stringBuilder.Append(floatArray[i].ToString()).Append("|");
		}
		stringBuilder.Append(floatArray[i]);
		try {
			PlayerPrefs.SetString(key, stringBuilder.ToString());
			PlayerPrefs.Save();
		} catch (Exception) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获得float数组
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static float[] GetFloatArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			string[] str = PlayerPrefs.GetString(key).Split('|');
			float[] value = new float[str.Length];
			for (int i = 0; i < str.Length; i++) {
				// Convert.ToSingle parses each piece in the order it was written, which is the
				// order GetVector3 depends on.
				value[i] = Convert.ToSingle(str[i]);
			}
			return value;
		} else {
			return new float[0];
		}
	}
	/// <summary>
	/// 获得float数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <returns></returns>
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (PlayerPrefs.HasKey(key)) {
			return GetFloatArray(key);
		} else {
			float[] floatArray = new float[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				floatArray[i] = defaultValue;
			}
			return floatArray;
		}
	}
	/// <summary>
	/// 存储string数组，需要用指定符号分隔
	/// </summary>
	/// <param name="key"></param>
	/// <param name="separator"></param>
	/// <param name="stringArray"></param>
	/// <returns></returns>
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		// string.Join places the separator only between elements, so an element that itself
		// contains the separator comes back from GetStringArray as several elements.
		if (stringArray.Length == 0) {
			PlayerPrefs.DeleteKey(key);
			return true;
		}
		try {
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
			PlayerPrefs.Save();
		} catch (Exception) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 存储string数组，默认用换行做分隔符
	/// </summary>
	/// <param name="key"></param>
	/// <param name="stringArray"></param>
	/// <returns></returns>
	public static bool SetStringArray(string key, params string[] stringArray) {
		// Uses '\n' so that it pairs with the single-argument GetStringArray.
		if (!SetStringArray(key, '\n', stringArray)) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 获得string数组
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string[] GetStringArray(string key, char separator) {
		if (PlayerPrefs.HasKey(key)) {
			// Split keeps empty pieces, so a stored single empty string comes back as one empty
			// element rather than an empty array.
			return PlayerPrefs.GetString(key).Split(separator);
		} else {
			return new string[0];
		}
	}
	/// <summary>
	/// 获得string数组
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string[] GetStringArray(string key) {
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split('\n');
		} else {
			return new string[0];
		}
	}
	/// <summary>
	/// 获得string数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <param name="separator"></param>
	/// <returns></returns>
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		// Follows the same defaulting rule as the other getters, and splits on the given separator
		// when the key exists.
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
		} else {
			string[] stringArray = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++) {
				stringArray[i] = defaultValue;
			}
			return stringArray;
		}
	}
	/// <summary>
	/// 获得string数组
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultValue"></param>
	/// <param name="defaultSize"></param>
	/// <returns></returns>
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		// Newline variant, matching the separator that SetStringArray(key, values) writes.
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
}
