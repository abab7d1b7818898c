using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace TORTALIX.General
{
	//==============================================================
	public static class Encrypt
	{
		public static string MakePasswordHash(string Password, string Salt, int LengthRequired)
		{
			//https://msdn.microsoft.com/en-us/library/system.security.cryptography.rfc2898derivebytes.aspx
			//Returns a Base 64 string of LengthRequired characters

			int noBytes = LengthRequired / 4 * 3;
			// Example: 24 gives 18 bytes, which encode to exactly 24 Base64 characters with no
			// padding. 22 gives 15 bytes, 15 / 3 * 4 = 20, which does not equal 22, so it throws.
			if (((noBytes / 3) * 4) != LengthRequired)
			{
				throw new ArgumentException("LengthRequired must be a multiple of 4");
			}

			// Changing the iteration count, the encoding or the salt changes every hash, and
			// previously stored hashes no longer match.
			using (Rfc2898DeriveBytes rfc_2898_deriveBytes = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(Password), Encoding.UTF8.GetBytes(Salt), 5000))
			{
				return Convert.ToBase64String(rfc_2898_deriveBytes.GetBytes(noBytes));
			}
		}
		/// <summary>
		/// Decrypt.String64ToString reverses this when given the same password.
		/// </summary>
		public static string StringToString64(string Source, string Password)
		{
			//** .NET ENCRYPTION FUNCTION 

			//This function encrypts a TEXT/STRING with a password
			//and output the result as a Base 64 string

			return Convert.ToBase64String(StringToBytes(Source, Password));
		}


		public static byte[] StringToBytes(string Source, string Password)
		{
			using (MemoryStream EncryptedStream = new MemoryStream())
			{
				StringToStream(Source, EncryptedStream, Password);
				return EncryptedStream.ToArray();
			}
		}

		public static void StringToStream(string Source, Stream EncryptedStream, string Password)
		{
			//This function encrypts a TEXT/STRING with a password
			//and populates an EncryptedStream with the encrypted data

			using (MemoryStream SourceStream = new MemoryStream(Encoding.UTF8.GetBytes(Source)))
			{
				StreamToStream(SourceStream, EncryptedStream, Password, 0, null);
			}
		}

		public static void StreamToStream(Stream SourceStream, Stream EncryptedStream, string Password, long NoOfBytes, StreamTools.StreamProgressCallback ProgressCallback)
		{
			//What happens if the caller accidentally specifies that
			//the SourceStream is encrypted aleady?
			//Well.. the encrypted data will be encrypted again

			using (Rijndael myRijndael = Rijndael.Create())
			{
				// The key (32 bytes) and then the IV (16 bytes) are read in this order from one
				// derivation. Decrypt.StreamToStream repeats the same calls, so the two methods
				// must change together.
				PasswordDeriveBytes myPdb = new PasswordDeriveBytes(Encoding.UTF8.GetBytes(Password),
					Encoding.UTF8.GetBytes(Password)); //salt is same as password

				// Disposing the CryptoStream writes the final padded block and closes
				// EncryptedStream. StringToBytes still works because MemoryStream.ToArray is valid
				// after close.
				using (CryptoStream myCryptoStream = new CryptoStream(EncryptedStream,
					myRijndael.CreateEncryptor(myPdb.GetBytes(32), myPdb.GetBytes(16)),
					CryptoStreamMode.Write)) //write is the cryption mode - Write to the underlying stream
				{
					StreamTools.Copy(SourceStream, myCryptoStream, NoOfBytes, ProgressCallback, 262144);
					myCryptoStream.Flush();
				}
			}
		}//EncryptStream

		/// <summary>
		/// Padding always adds 1 to 16 bytes. Examples: 20 gives 32, 32 gives 48, 0 gives 16.
		/// </summary>
		public static long CalcEncryptedSize(long NoBytes)
		{
			//Blocksize is 16 bytes

			long plusMax16Bytes = 16 - NoBytes % 16;

			long encryptSize = NoBytes + plusMax16Bytes;
			return encryptSize;
		}

		public static string Legacy(string PlainText) //Used by .Net 2.0
		{
			//** "LEGACY" ENCRYPTION FUNCTION 

			//This function is provided for backward compatiability purposes.

			//IMPORTANT: THIS ALGORITHM IS SIMPLY NOT SECURE. DO NOT USE IT FOR LIVE DATA
			//Only use it for compatibiltiy purposes where decryption has identical characteristics

			//Has to be a multiple of 3 characters
			//If the number of characters cannot be multiplied by 3
			//simply add spaces until it can
			int NoTriplets;
			// Example: 7 characters are padded to 9 and give 12 output characters. Each character
			// keeps only its low 8 bits.
			if (PlainText.Length % 3 == 0)
			{
				NoTriplets = PlainText.Length / 3;
			}
			else
			{
				NoTriplets = PlainText.Length / 3 + 1;
				PlainText += "  "; //Pad out with spaces
			}

			StringBuilder Encrypted = new StringBuilder();
			//Character by character
			for (int i = 1; i <= NoTriplets; i++)
			{
				// The third character of a triplet fills the top 8 bits. Decrypt.Legacy emits the
				// lowest bits first to restore the order.
				string binaryString = EncryptCommon.IntToBin(PlainText[i * 3 - 1]) + // convert chars to binary
					EncryptCommon.IntToBin(PlainText[i * 3 - 2]) + // and concatenate them to $binStr
					EncryptCommon.IntToBin(PlainText[i * 3 - 3]);
				for (int j = 1; j <= 4; j++)
				{ // now convert the 24 bit $binStr to 4 encrypt chars
					// "00" widens the 6 bits to 8 for BinToInt. The index is 0 to 63, one per
					// character of EncryptCharacters.
					int slice = EncryptCommon.BinToInt("00" + binaryString.Substring(j * 6 - 6, 6));

					// pluck character from $encryptChrs by using $slice as the array index
					Encrypted.Append(EncryptCommon.EncryptCharacters[slice]);
				}
			}
			return Encrypted.ToString();
		}//EncryptLegacy
	}

	//==================================================================
	public static class Decrypt
	{
		public static string String64ToString(string Source, string Password)
		{
			//** .NET DECRYPTION FUNCTION 

			//This function decrypts a Base 64 encrypted string with a password
			//and returns the decrypted string
			return BytesToString(Convert.FromBase64String(Source), Password);
		}

		public static string BytesToString(byte[] Source, string Password)
		{
			using (MemoryStream SourceStream = new MemoryStream(Source))
			{
				return StreamToString(SourceStream, Password);
			}
		}

		public static string StreamToString(Stream Source, string Password)
		{
			using (MemoryStream DecryptedStream = new MemoryStream())
			{
				StreamToStream(Source, DecryptedStream, Password, 0, null);
				return Encoding.UTF8.GetString(DecryptedStream.ToArray());
			}
		}


		public static void StreamToStream(Stream SourceStream, Stream DecryptedStream, string Password, long NoOfBytes, StreamTools.StreamProgressCallback ProgressCallback)
		{
			try
			{
				//decrypts an encrypted stream 

				//What happens if the Source is accidentally not an encrypted stream
				//Well.. an exception will be thrown

				using (Rijndael myRijndael = Rijndael.Create())
				{
					PasswordDeriveBytes myPdb = new PasswordDeriveBytes(Encoding.UTF8.GetBytes(Password),
						Encoding.UTF8.GetBytes(Password)); //salt is same as password

					using (CryptoStream myCryptoStream = new CryptoStream(SourceStream,
						myRijndael.CreateDecryptor(myPdb.GetBytes(32), myPdb.GetBytes(16)),
						CryptoStreamMode.Read)) //read is the cryption mode - Read from the underlying stream
					{
						StreamTools.Copy(myCryptoStream, DecryptedStream, NoOfBytes, ProgressCallback, 262144);
						DecryptedStream.Flush();
					}
				}
			}
			catch
			{
				// Any failure, whether a wrong password or corrupt data, ends up here. The
				// original exception is not kept as InnerException.
				throw new Exception("Decryption failed");
			}
		}

		public static string Legacy(string EncryptedText) //Used by .Net 2.0
		{
			//Decrypts the legacy encryption

			//IMPORTANT: THIS ALGORITHM IS SIMPLY NOT SECURE. DO NOT USE IT FOR LIVE DATA
			//Only use it for compatibiltiy purposes where decryption has identical characteristics

			//Has to be a multiple of 4 characters
			//If the number of chars is not divisible by 4
			//then pad with spaces to multiple of 4
			int NoQuads;
			if (EncryptedText.Length % 4 == 0)
			{
				NoQuads = EncryptedText.Length / 4;
			}
			else
			{
				NoQuads = EncryptedText.Length / 4 + 1;
				EncryptedText += "   "; //Pad out
			}

			StringBuilder DecryptedString = new StringBuilder();
			//character by character
			for (int i = 1; i <= NoQuads; i++)
			{
				StringBuilder BitStr = new StringBuilder();
				for (int j = 1; j <= 4; j++)
				{
					// Characters not in EncryptCharacters, including the pad spaces, give -1,
					// which IntToBin turns into all ones.
					int slice = EncryptCommon.EncryptCharacters.IndexOf(EncryptedText[(i - 1) * 4 + j - 1]);
					// Skips the two leading zeros that the encoder added.
					BitStr.Append(EncryptCommon.IntToBin(slice).Substring(2, 6)); //Get 6 bits
				}
				string BitString = BitStr.ToString();
				DecryptedString.Append(System.Convert.ToChar(EncryptCommon.BinToInt(BitString.Substring(16, 8)))); //Get the lowest 8 bits
				DecryptedString.Append(System.Convert.ToChar(EncryptCommon.BinToInt(BitString.Substring(8, 8)))); //Get the middle 8 bits
				DecryptedString.Append(System.Convert.ToChar(EncryptCommon.BinToInt(BitString.Substring(0, 8)))); //Get the top 8 bits
			}
			return DecryptedString.ToString();
		}
	}

	//==============================================================================
	internal static class EncryptCommon
	{
		internal const string EncryptCharacters = "ABCDEFGHIJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz123456789$%&*+";
		//--------------------------------------------------------
		internal static int BinToInt(string BitString)
		{
			//Convert binary to decimal
			int Total = 0;
			int Multiplier = 1;
			// Example: "0101" gives 5.
			for (int i = BitString.Length - 1; i >= 0; i += -1)
			{
				if (BitString[i] == '1')
				{
					Total += Multiplier;
				}
				Multiplier *= 2;
			}
			return Total;
		}
		//------------------------------------
		internal static string IntToBin(int Number)
		{
			//Convert an 8 bit number to a 8 bit binary string
			int Divisor = 1;
			StringBuilder BitStr = new StringBuilder();

			// Only the low 8 bits are kept. Examples: 300 gives "00101100" and -1 gives
			// "11111111".
			for (int i = 1; i <= 8; i++)
			{
				if ((Number & Divisor) == 0)
				{
					BitStr.Insert(0, "0");
				}
				else
				{
					BitStr.Insert(0, "1");
				}
				Divisor *= 2;
			}
			return BitStr.ToString();
		}

	}
}
