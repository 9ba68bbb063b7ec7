// Stand-in for MD5Helper: the lowercase hex MD5 of a string's UTF-8 bytes.
using System;
using System.Security.Cryptography;
using System.Text;

public static class MD5Helper
{
	public static string Md5Sum(string text)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
	}
}
