using System;
using System.IO;
using System.Text;

namespace ZalviRa.Elements.Mercury.Core
{
/// <summary>
/// An array of byte[].
/// </summary>
public class IdString : ISerializable
{
	// Class member variables
	private String m_id = String.Empty;
	private Byte[] m_data;
	private Int32 m_iDataSize;

	/// <summary>
	/// Grabs the serial number and stores it in the m_data field.
	/// </summary>
	/// <param name="stream">The memory stream containing the serial number</param>
	public void FromStream(Byte[] stream)
	{
		// A null stream returns without touching m_data, m_iDataSize or m_id, so earlier values
		// remain.
		if (stream == null) return;

		int placement = 0;
		// Extract the size of the data to follow
		int dataSize = BitConverter.ToInt32( stream, placement );
		placement += 4;

		// The layout is a 4-byte length followed by that many bytes; a negative length, or one
		// larger than what follows, is rejected before any allocation.
		if ( dataSize < 0 || dataSize > stream.Length - placement )
		{
			throw new InvalidDataException( "Identifier size exceeds the available data." );
		}
		m_iDataSize = dataSize;

		m_data = new byte[m_iDataSize];
		Buffer.BlockCopy( stream, placement, m_data, 0, m_iDataSize );

		m_id = IdToString( m_data );
	}

	/// <summary>
	/// Grabs the serial number and stores it in the m_data field.
	/// </summary>
	/// <param name="stream1">The memory stream containing the first serial number</param>
	/// <param name="stream2">The memory stream containing the second serial number</param>
	public void FromStream4( Byte[] stream1, Byte[] stream2 )
	{
		// Both streams need at least 4 bytes; each key is split back into its bytes, lowest byte
		// first.
		int key1 = BitConverter.ToInt32( stream1, 0 );
		int key2 = BitConverter.ToInt32( stream2, 0 );

		m_data = new byte[8]; m_iDataSize = 8;
		// The loop covers the 4 bytes of each key, so the writes stay inside the 8-byte m_data.
		for( int i=0; i<4; i++ )
		{
			// Bytes 0 to 3 of m_data come from key1 and bytes 4 to 7 from key2.
			m_data[i  ] = (byte)((key1 >> (8 * i)) & 0xFF);
			m_data[i+4] = (byte)((key2 >> (8 * i)) & 0xFF);
		}

		m_id = IdToString( m_data );
	}

	/// <summary>
	/// Serializes a byte array to a file stream.
	/// </summary>
	/// <param name="stream">Destination byte array</param>
	/// <param name="length">Length to be read starting from position 0</param>
	public void ToStream( ref Byte[] stream, int length )
	{
	}

	/// <summary>
	/// Gets the serial number in its human readable form.
	/// </summary>
	public string ToHumanReadableString( )
	{
		// Holds String.Empty until FromStream or FromStream4 has run.
		return m_id;
	}

	/// <summary>
	/// Displays bytes as a string.
	/// </summary>
	/// <returns>A string formatted the serial number array</returns>
	public override string ToString() 
	{
		// Hyphen-separated uppercase hex pairs; this throws if neither FromStream method has set
		// m_data.
		return BitConverter.ToString(m_data);
	}

	/// <summary>
	/// Gets the array of data as a base64 string.
	/// </summary>
	/// <returns>A base64 encoded string version of the identifier</returns>
	public string ToBase64()
	{
		return Convert.ToBase64String( m_data );
	}

	/// <summary>
	/// Converts the identifier bytes into a human readable string.
	/// </summary>
	/// <param name="id">Identifier bytes.</param>
	/// <returns>The human readable identifier.</returns>
	private string IdToString( byte[] id )
	{
		MemoryStream stream = new MemoryStream();
		String strRetVal = IdToString( stream, id );
		return strRetVal;
	}

	/// <summary>
	/// Writes the human readable form of the identifier into a stream and returns it as a string.
	/// </summary>
	/// <param name="stream">Stream to write the characters to.</param>
	/// <param name="data">Identifier bytes.</param>
	/// <returns>The human readable identifier.</returns>
	private string IdToString( MemoryStream stream, byte[] data )
	{
		bool legacy = true;
		if ( legacy )
		{
			//Protection all, foundation, home, pro 
			char[] protectionDasharray = {'0','A','J','P'}; // [0]48 [1]65 [2]74 [3]80
			char[] protectionStrarray = {'9','H','N','Y'}; // [0]57 [1]72 [2]78 [3]89

			char upDown1 = Convert.ToChar(protectionStrarray[0]-protectionDasharray[0]+1); //57-48+1=10
			char upDown2 = Convert.ToChar(protectionStrarray[1]-protectionDasharray[1]+upDown1+1); //72-65+10+1=18
			char upDown3 = Convert.ToChar(protectionStrarray[2]-protectionDasharray[2]+upDown2+1); //78-74+18+1=23
			Convert.ToChar(protectionStrarray[3]-protectionDasharray[3]+upDown3+1);//89-80+23+1=33

			//Bringing the number of bits to only account for the data read
			Int32 iLength = m_iDataSize * 8;
			Byte ch;

			// The text starts with the decimal data size, followed by the encoded groups.
			string strSize = string.Format( $"{m_iDataSize}" );
			stream.Write( Encoding.ASCII.GetBytes(strSize), 0, Encoding.ASCII.GetBytes(strSize).Length );

			for( int i=0; i<iLength; i+=5 )
			{
				if ( i % 8 <= 3 )
				{
					// When the group starts at bit offset 0 to 3, all five bits lie in the current
					// byte.
					ch = Convert.ToByte( ( ( data[i / 8] >> (3 - (i % 8)) ) & 0x1F ) );
				}
				else
				{
					ch = Convert.ToByte( ( ( data[i / 8] << ((i % 8) - 3) ) & 0x1F ) );

					// The bits from the next byte are added only while i + 8 is below iLength, so
					// the final partial group reads no byte past the data.
					if ( i + 8 < iLength )
					{
						ch |= Convert.ToByte( (  data[(i / 8) + 1] >> ( 8 - ((i % 8) - 3) ) ) );
					}
				}

				// This holds only when i is a multiple of 20, so a dash precedes every fourth
				// character; 64 bits give dashes before groups 0, 4, 8 and 12.
				if( (i % 4) * 5 == 0 )
				{
					// BitConverter.GetBytes(char) yields two bytes; on a little-endian machine the
					// first is the ASCII code, which is the only byte written.
					stream.Write(BitConverter.GetBytes('-'), 0, 1);
				}

				// Convert remaining bits to printable character
				if( ch < upDown1 )
				{
					// Each range of 5-bit values is shifted onto its own run of characters using
					// the thresholds computed above.
					stream.Write(BitConverter.GetBytes((char)(ch + protectionDasharray[0])), 0 ,1);
				}
				else if( ch < upDown2 )
				{
					stream.Write(BitConverter.GetBytes((char)(((ch - upDown1) + protectionDasharray[1]))), 0, 1);
				}
				else if( ch < upDown3 )
				{
					stream.Write(BitConverter.GetBytes((char)(((ch - upDown2) + protectionDasharray[2]))), 0, 1);
				}
				else
				{
					stream.Write(BitConverter.GetBytes((char)(((ch - upDown3) + protectionDasharray[3]))), 0, 1);
				}
			}
		}

		// Read as ASCII, so every byte written above must be below 128.
		return Encoding.ASCII.GetString(stream.ToArray());
	}
}
}
