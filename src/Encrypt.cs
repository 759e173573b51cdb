using System;
using System.Text;

/// <summary>
/// The encoding of saved keys and values: Base64 over UTF-8.
/// </summary>
public static class Encrypt
{
	public static string Encode(string value)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
	}

	public static string Decode(string value)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(value));
	}
}
