/*
 * Turns strings into 64-bit hash values by folding each character in turn.
 */
using Bongo;

using System;

namespace Bongo
{
	public static class Hash
	{

		public static String CreateSalt(String UserName)
		{
			return "test";
		}

		public static String HashPassword(String Salt, String Password)
		{
			return "password";
		}

		public static UInt64 CalculateHash(String text)
		{
			UInt64 hashedValue = 3074457345618258791ul;
			// Empty text returns the starting value unchanged, and null text throws when Length is
			// read.
			for (int i = 0; i < text.Length; i++)
			{
				hashedValue += text[i];
				hashedValue *= 3074457345618258799ul;
			}
			return hashedValue;
		}
	}
}
