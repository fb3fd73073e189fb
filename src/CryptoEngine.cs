/*
 * Encrypts and decrypts strings with Triple DES in ECB mode with PKCS7 padding, using the UTF-8
 * bytes of one static key. Encrypt returns Base64 text and Decrypt reverses that, so only output
 * from Encrypt decrypts cleanly.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class CryptoEngine {

	private static string key = "CHANGE-ME-KEY-16";

	public static string Encrypt(string input) {
		byte[] inputArray = UTF8Encoding.UTF8.GetBytes(input);
		TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
		// The UTF-8 byte length of the key must be one that Triple DES accepts, otherwise setting
		// Key throws.
		tripleDES.Key = UTF8Encoding.UTF8.GetBytes(key);
		tripleDES.Mode = CipherMode.ECB;
		tripleDES.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = tripleDES.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
		tripleDES.Clear();
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	public static string Decrypt(string input) {
		// Throws FormatException if the input is not valid Base64.
		byte[] inputArray = Convert.FromBase64String(input);
		TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
		tripleDES.Key = UTF8Encoding.UTF8.GetBytes(key);
		tripleDES.Mode = CipherMode.ECB;
		tripleDES.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = tripleDES.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
		tripleDES.Clear();
		return UTF8Encoding.UTF8.GetString(resultArray);
	}

}
