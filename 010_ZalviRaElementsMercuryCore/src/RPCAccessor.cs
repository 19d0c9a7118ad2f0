using System;
using System.IO;
using System.IO.Compression;

namespace ZalviRa.Elements.Mercury.Core
{
	/// <summary>
	/// Reads the entries of an rpc file. The file is a zip archive whose entry names are the keys
	/// ("metadata/author", "object properties/height", ...) and whose entry bytes are the values;
	/// the entry "version" holds the format version as a 4-byte int.
	/// </summary>
	public class RPCAccessor
	{
		private string m_path = null;
		private ZipArchive m_archive = null;

		/// <summary>
		/// Constructor. The file is opened for each read, so it is not held open.
		/// </summary>
		/// <param name="path">Path to the rpc file.</param>
		public RPCAccessor( string path )
		{
			m_path = path;
		}

		/// <summary>
		/// Constructor. The stream stays open and belongs to the caller.
		/// </summary>
		/// <param name="stream">Stream holding an rpc file.</param>
		public RPCAccessor( Stream stream )
		{
			m_archive = new ZipArchive( stream, ZipArchiveMode.Read, true );
		}

		/// <summary>
		/// Gets the bytes of an entry.
		/// </summary>
		/// <param name="key">Name of the entry.</param>
		/// <returns>The entry's bytes, or null when the file has no such entry.</returns>
		public byte[] getData( string key )
		{
			if ( m_archive != null )
			{
				return getData( m_archive, key );
			}
			using ( FileStream file = new FileStream( m_path, FileMode.Open, FileAccess.Read, FileShare.Read ) )
			using ( ZipArchive archive = new ZipArchive( file, ZipArchiveMode.Read ) )
			{
				return getData( archive, key );
			}
		}

		private static byte[] getData( ZipArchive archive, string key )
		{
			ZipArchiveEntry entry = archive.GetEntry( key );
			if ( entry == null )
			{
				return null;
			}
			using ( Stream entryStream = entry.Open() )
			using ( MemoryStream data = new MemoryStream() )
			{
				entryStream.CopyTo( data );
				return data.ToArray();
			}
		}

		/// <summary>
		/// Gets the format version of the file; 0 when the file holds none.
		/// </summary>
		public int Version()
		{
			byte[] version = getData( "version" );
			return version == null ? 0 : BitConverter.ToInt32( version, 0 );
		}

		/// <summary>
		/// Gets the format version of an rpc file.
		/// </summary>
		/// <param name="path">Path to the rpc file.</param>
		public static int GetVersion( string path )
		{
			return new RPCAccessor( path ).Version();
		}

		/// <summary>
		/// Gets the guid of an rpc file: its id in the readable form that RPC.id gives.
		/// </summary>
		/// <param name="path">Path to the rpc file.</param>
		/// <returns>The guid, or null when the file holds no id.</returns>
		public static string GetGUID( string path )
		{
			string guid = new RPC( path ).id;
			return guid.Length == 0 ? null : guid;
		}
	}
}
