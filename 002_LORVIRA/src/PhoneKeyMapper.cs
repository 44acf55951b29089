/*
 * Maps keypad characters to the digit character of their key, through a single instance created on
 * first use. The table is built once from the PhoneDigits registry values, or from a fixed letter
 * layout when that key is absent. ToDigit passes digits through and looks up everything else in
 * upper case; ToInt turns the result into a number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Microsoft.Win32;

public class PhoneKeyMapper
{
	private static PhoneKeyMapper instance;

	public static PhoneKeyMapper GetInstance()
	{
		if ( instance == null )
		{
			instance = new PhoneKeyMapper();
		}
		return instance;
	}

	private Dictionary<char, char> charMap = new Dictionary<char, char>();

	private PhoneKeyMapper()
	{
		RegistryKey key = Registry.LocalMachine.OpenSubKey( "Software\\Microsoft\\Shell\\PhoneKeyMatch\\PhoneDigits" );
		if ( key != null )
		{
			List<string> valueNames = new List<string>( key.GetValueNames() );
			foreach ( string valueName in valueNames )
			{
				// Only value names starting with a digit count. Each comma-separated hex code
				// becomes an upper-case character mapped to that digit, so a value named 2 holding
				// 61 maps 'A' to '2'. A code repeated across values makes Add throw.
				if ( char.IsDigit( valueName[0] ) )
				{
					string[] codes = key.GetValue( valueName ).ToString().Split( ',' );
					foreach ( string code in codes )
					{
						charMap.Add( char.ToUpper( (char)int.Parse( code, NumberStyles.HexNumber ) ), valueName[0] );
					}
				}
			}
			// '.' and '+' are added only for digits that the registry does not define.
			if ( !valueNames.Contains( "1" ) )
			{
				charMap.Add( '.', '1' );
			}
			if ( !valueNames.Contains( "0" ) )
			{
				charMap.Add( '+', '0' );
			}
			key.Close();
		}
		else
		{
			// Without the registry key, the standard keypad letters are mapped to their keys.
			charMap.Add( '.', '1' );
			charMap.Add( 'A', '2' );
			charMap.Add( 'B', '2' );
			charMap.Add( 'C', '2' );
			charMap.Add( 'D', '3' );
			charMap.Add( 'E', '3' );
			charMap.Add( 'F', '3' );
			charMap.Add( 'G', '4' );
			charMap.Add( 'H', '4' );
			charMap.Add( 'I', '4' );
			charMap.Add( 'J', '5' );
			charMap.Add( 'K', '5' );
			charMap.Add( 'L', '5' );
			charMap.Add( 'M', '6' );
			charMap.Add( 'N', '6' );
			charMap.Add( 'O', '6' );
			charMap.Add( 'P', '7' );
			charMap.Add( 'Q', '7' );
			charMap.Add( 'R', '7' );
			charMap.Add( 'S', '7' );
			charMap.Add( 'T', '8' );
			charMap.Add( 'U', '8' );
			charMap.Add( 'V', '8' );
			charMap.Add( 'W', '9' );
			charMap.Add( 'X', '9' );
			charMap.Add( 'Y', '9' );
			charMap.Add( 'Z', '9' );
			charMap.Add( '+', '0' );
		}
	}

	public char ToDigit(char key)
	{
		try
		{
			if ( char.IsDigit( key ) )
			{
				return key;
			}
			// Characters missing from the table raise KeyNotFoundException, which is turned into
			// FormatException.
			return charMap[char.ToUpper( key )];
		}
		catch ( KeyNotFoundException )
		{
		}
		throw new FormatException( "Invalid digit" );
	}

	public int ToInt(char key)
	{
		return int.Parse( "" + ToDigit( key ) );
	}
}
