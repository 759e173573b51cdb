/*
 * Stores ints and strings in PlayerPrefs with both key and value passed through Encrypt.Encode.
 * Reading encodes the key the same way and runs the stored string through Encrypt.Decode. Ints are
 * kept as decimal text, so GetInt throws if the decoded value does not parse. Missing keys return
 * the given default.
 */
using UnityEngine;

public class SecurePrefs  {

	public static void SetInt(string key, int value) {
		string securedKey = Encrypt.Encode(key);
		string securedValue = Encrypt.Encode(value.ToString());
		
		PlayerPrefs.SetString(securedKey, securedValue);
	}

	public static int GetInt(string key, int defaultValue = 0) {
		string securedKey = Encrypt.Encode(key);
		if(!PlayerPrefs.HasKey(securedKey)) {
			return defaultValue;
		}

		string securedValue = PlayerPrefs.GetString(securedKey);
		string normalValue = Encrypt.Decode(securedValue);
		
		return int.Parse(normalValue);
	}

	public static void SetString(string key, string value) {
		string securedKey = Encrypt.Encode(key);
		string securedValue = Encrypt.Encode(value);
		
		PlayerPrefs.SetString(securedKey, securedValue);
	}

	public static string GetString(string key, string defaultValue) {
		string securedKey = Encrypt.Encode(key);
		if(!PlayerPrefs.HasKey(securedKey)) {
			return defaultValue;
		}
		
		string securedValue = PlayerPrefs.GetString(securedKey);
		string normalValue = Encrypt.Decode(securedValue);
		
		return normalValue;
	}
}
