/*
 * Checks user input against a bit mask of allowed character ranges, and converts strings to and
 * from Base64 Rijndael ciphertext (CBC, PKCS7). CheckCharType fails on the first character outside
 * every enabled range. EncryptString and DecryptString derive key and IV the same way from the
 * password, so text comes back only through DecryptString with the same password.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using j;

public class CheckJsNoteType : MonoBehaviour
{
	private const int idPosition = 1;
	private const int nameEnabled = 2;
	private const int dataCount = 4;
	private const int childLock = 8;
	private const int nextQuery = 16;
	private const int childFilter = 32;
	 
	public const int queryInstance = 19;
	
	public const int lastColor = 3;

	// Masks that callers pass to CheckCharType. Nicknames (RegisterMember) take digits, letters and
	// CJK (queryInstance, 1|2|16); passwords (ShortTimeMessage) take digits and letters (lastColor, 1|2).
	public enum jsValidateType { noCharSpace = queryInstance }
	public enum TypeStatic { ALLKR = lastColor }
	
	#region 静态方法
	public static bool CheckCharType(string sStr, int Type)
	{
		char[] chars = sStr.ToCharArray();
		// Empty input, or input starting with NUL, is rejected; a null sStr has already thrown
		// NullReferenceException from ToCharArray.
		if(chars == null || chars.Length == 0 || chars[0] == '\0')
		{
			return false;
		}
		int i;
		int len = chars.Length;
		// A character passes if any enabled bit's range holds it, so the mask works as a union.
		// With lastColor (3), "ab1" passes and "a_b" fails at '_'.
		for (i = 0; i < len;) 
		{
			if((Type & 1) != 0)
			{
				if(chars[i] >= 48 && chars[i] <= 57)
				{
					i += 1;
					continue;
				}
			}
			if((Type & 2) != 0)
			{
				if((chars[i] >= 65 && chars[i] <= 90)||(chars[i] >= 97 && chars[i] <= 122))
				{
					i += 1;
					continue;
				}
			}
			if((Type & 4) != 0)
			{
				// U+3000 to U+303F, the CJK symbols and punctuation block.
				if(chars[i] >= 12288 && chars[i] <= 12351)
				{
					i += 1;
					continue;
				}
			}
			if((Type & 8) != 0)
			{
				// U+FF00 to U+FF5F, fullwidth ASCII forms.
				if(chars[i] >= 65280 && chars[i] <= 65375)
				{
					i += 1;
					continue;
				}
			}
			if((Type & 16) != 0)
			{
				// U+4E00 to U+9FFF, the CJK unified ideographs that queryInstance allows.
				if(chars[i] >= 19968 && chars[i] <= 40959)
				{
					i += 1;
					continue;
				}
			}
			return false;
		}
		return true;
	}
	
	public static string EncryptString(string InputText, string Password)
	{
		if (string.IsNullOrEmpty(InputText)) {
			return string.Empty;
		}
		
		using (RijndaelManaged RijndaelCipher = new RijndaelManaged()) {
			RijndaelCipher.Mode = CipherMode.CBC;
			RijndaelCipher.Padding = PaddingMode.PKCS7;

			byte[] PlainText = Encoding.UTF8.GetBytes(InputText);  
            byte[] Salt = Encoding.ASCII.GetBytes(Password);
			byte[] temp = new byte[32];
			// The password's ASCII bytes form a 256-bit key, cut at 32 bytes or zero-filled. For
			// example, "abc" gives 3 bytes then 29 zeros. A null Password throws from GetBytes.
			Array.Copy(Salt, temp, Salt.Length <= 32 ? Salt.Length : 32);

			// The IV is the first BlockSize/8 bytes of that same buffer (16 with the default
			// 128-bit block).
			using (ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(temp, new ArraySegment<byte>(temp, 0, RijndaelCipher.BlockSize / 8).ToArray())) {
				using (MemoryStream memoryStream = new MemoryStream()) {
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Encryptor, CryptoStreamMode.Write)) {
						cryptoStream.Write(PlainText, 0, PlainText.Length);
						// FlushFinalBlock writes the last padded block; calling ToArray before it
						// would lose that block.
						cryptoStream.FlushFinalBlock();

						byte[] CipherBytes = memoryStream.ToArray();
						memoryStream.Close();
						cryptoStream.Close();

						// InsertLineBreaks wraps the output every 76 characters; FromBase64String
						// in DecryptString skips that whitespace.
						string CipherText = Convert.ToBase64String(CipherBytes, Base64FormattingOptions.InsertLineBreaks);

						return CipherText;
					}
				}
			}
		}
	}
	
	public static string DecryptString(string InputText, string Password)
	{
		if (string.IsNullOrEmpty(InputText)) {
			return string.Empty;
		}
		
		using (RijndaelManaged RijndaelCipher = new RijndaelManaged()) {
			RijndaelCipher.Mode = CipherMode.CBC;
			RijndaelCipher.Padding = PaddingMode.PKCS7;

			byte[] EncryptedData = Convert.FromBase64String(InputText);  
            byte[] Salt = Encoding.ASCII.GetBytes(Password);
			byte[] temp = new byte[32];
			Array.Copy(Salt, temp, Salt.Length <= 32 ? Salt.Length : 32);

			using (ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(temp, new ArraySegment<byte>(temp, 0, RijndaelCipher.BlockSize / 8).ToArray())) {
				using (MemoryStream memoryStream = new MemoryStream(EncryptedData)) {
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read)) {
						// Padded plaintext is never longer than its ciphertext, so this buffer
						// always fits. ReadAtLeast stops at end of stream and returns the real
						// length. A wrong password usually fails the padding check with
						// CryptographicException.
						byte[] PlainText = new byte[EncryptedData.Length];
						int DecryptedCount = cryptoStream.ReadAtLeast(PlainText, PlainText.Length, false);

						memoryStream.Close();
						cryptoStream.Close();

						string DecryptedData = Encoding.UTF8.GetString(PlainText, 0, DecryptedCount);   
						// Every occurrence of the ShowForm(23127) text is stripped before
						// returning.
						return DecryptedData.Replace(PaneLoader.ShowForm(23127), string.Empty);
					}}}}
	}
	#endregion
}
