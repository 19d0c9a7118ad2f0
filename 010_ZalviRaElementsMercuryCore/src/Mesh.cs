using System;
using System.IO;

namespace ZalviRa.Elements.Mercury.Core
{
/// <summary>
/// A model is a container made up of vertices and faces.
/// </summary>
public class Mesh : ISerializable
{
	private Vector3[] _verts;
	private Face[] _faces;

	#region Vertex and Face Count Properties

	/// <summary>
	/// Number of vertices.
	/// </summary>
	public Int32 NumVerts { get; set; }
	/// <summary>
	/// Number of faces.
	/// </summary>
	public Int32 NumFaces { get; set; }
	/// <summary>
	/// Size of the model.
	/// </summary>
	public Int32 Size
	{
		// Eight bytes for the two Int32 counts, then 24 bytes per vertex and 24 per face; 2
		// vertices and 1 face give 8 + 48 + 24 = 80.
		get { return 8 + NumVerts * Vector3.Size + NumFaces * Face.Size; }
	}

	#endregion // Vertex and Face Count Properties

	#region Vertex and Face Properties

	/// <summary>
	/// All vertices in a model.
	/// </summary>
	public Vector3[] Vertices
	{
		get { return _verts; }
		set { _verts = value; }
	}

	/// <summary>
	/// All faces for a model.
	/// </summary>
	public Face[] Faces
	{
		get { return _faces; }
		set { _faces = value; }
	}

	#endregion

	/// <summary>
	/// Creates a model given a stream of bytes.
	/// </summary>
	/// <param name="stream">Bytes for a given model.</param>
	public void FromStream(byte[] stream)
	{
		// The counts are stored in NumVerts and NumFaces before validation, so if the check below
		// throws, the properties already hold the new counts while the arrays keep their old
		// contents.
		int vertCount = NumVerts = BitConverter.ToInt32(stream, 0);
		int faceCount = NumFaces = BitConverter.ToInt32(stream, 4);
		int placement = 8;
		// The long casts keep large counts from overflowing Int32 before the comparison against
		// the bytes left after the 8-byte header.
		if (vertCount < 0 || faceCount < 0 ||
			(long)vertCount * Vector3.Size + (long)faceCount * Face.Size > (long)stream.Length - placement)
		{
			throw new InvalidDataException("Mesh data is shorter than its vertex and face counts.");
		}
		//Grab the vertex bytes.
		byte[] vertBytes = new byte[vertCount * Vector3.Size];
		Buffer.BlockCopy(stream, placement, vertBytes, 0, vertCount * Vector3.Size);
		//Initialize vertex array.
		_verts = new Vector3[vertCount];
		// placement now indexes into vertBytes, not into stream.
		placement = 0;
		//Create the vertices at the proper index.
		for (int i = 0; i < vertCount; ++i)
		{
			byte[] curVertBytes = new byte[Vector3.Size];
			Buffer.BlockCopy(vertBytes, placement, curVertBytes, 0, Vector3.Size);
			_verts[i] = new Vector3(curVertBytes);
			placement += Vector3.Size;
		}
		// After the loop placement equals vertCount * 24; adding the 8-byte header gives the
		// offset of the first face in stream.
		placement += 8;
		//Grabbing the byte stream for the faces.
		byte[] faceBytes = new byte[faceCount * Face.Size];
		Buffer.BlockCopy(stream, placement, faceBytes, 0, faceCount * Face.Size);
		//Creating a Face[] array.
		_faces = new Face[faceCount];
		// placement now indexes into faceBytes.
		placement = 0;
		//Adding faces at the proper index.
		for (int i = 0; i < faceCount; ++i)
		{
			byte[] curFaceBytes = new byte[Face.Size];
			Buffer.BlockCopy(faceBytes, placement, curFaceBytes, 0, Face.Size);
			_faces[i] = new Face(curFaceBytes);
			placement += Face.Size;
		}
	}

	/// <summary>
	/// A struct that represents a Face in a Mesh.
	/// </summary>
	public struct Face
	{
		#region Vertex Data
		//Defines Verticles.
		/// <summary>
		/// Vertex #1.
		/// </summary>
		public int _v1;
		/// <summary>
		/// Vertex #2.
		/// </summary>
		public int _v2;
		/// <summary>
		/// Vertex #3.
		/// </summary>
		public int _v3;
		#endregion
		#region Edge Data
		//Defines which edges each face has.
		/// <summary>
		/// Edge #1.
		/// </summary>
		public int _e1;
		/// <summary>
		/// Edge #2.
		/// </summary>
		public int _e2;
		/// <summary>
		/// Edge #3.
		/// </summary>
		public int _e3;

		#endregion 

		/// <summary>
		/// Creates a Face given a buffer of bytes.
		/// </summary>
		/// <param name="buffer">Buffer of bytes to get data from.</param>
		public Face(byte[] buffer)
		{
			// The buffer needs 24 bytes: three vertex indices, then three edge values, as Int32 in
			// the machine's byte order.
			this._v1 = BitConverter.ToInt32(buffer, 0);
			this._v2 = BitConverter.ToInt32(buffer, 4);
			this._v3 = BitConverter.ToInt32(buffer, 8);
			this._e1 = BitConverter.ToInt32(buffer, 12);
			this._e2 = BitConverter.ToInt32(buffer, 16);
			this._e3 = BitConverter.ToInt32(buffer, 20);
		}

		/// <summary>
		/// Convert the face object into an array of bytes.
		/// </summary>
		/// <returns>An array of bytes that represents the face.</returns>
		public byte[] GetBytes()
		{
			byte[] buf = null;
			using (MemoryStream mem = new MemoryStream())
			{
				// The field order matches the byte[] constructor, so GetBytes and Face(byte[])
				// round-trip.
				mem.Write(BitConverter.GetBytes(this._v1), 0, 4);
				mem.Write(BitConverter.GetBytes(this._v2), 0, 4);
				mem.Write(BitConverter.GetBytes(this._v3), 0, 4);
				mem.Write(BitConverter.GetBytes(this._e1), 0, 4);
				mem.Write(BitConverter.GetBytes(this._e2), 0, 4);
				mem.Write(BitConverter.GetBytes(this._e3), 0, 4);
				buf = mem.ToArray();
			}
			return buf;
		}

		//Size of a face is 24.
		/// <summary>
		/// Size of Face in bytes.
		/// </summary>
		public static int Size { get { return 24; } }
	}

	/// <summary>
	/// Converts a model information to byte stream.
	/// </summary>
	/// <param name="stream">Destination stream.</param>
	/// <param name="length">Number of bytes to insert.</param>
	public void ToStream(ref byte[] stream, int length)
	{
		//If the Mesh is not a size of the passed length create a new mesh 
		//Of the appropriate size.
		if (length != this.Size)
		{
			// When length does not match Size, the caller's array is replaced by a new one, which
			// is why stream is passed by ref.
			stream = new byte[this.Size];
		}
		int placement = 0;
		//Grab the bytes for the vertex count.
		byte[] vertCountBytes = BitConverter.GetBytes(this.NumVerts);
		//Insert them into the stream.
		Buffer.BlockCopy(vertCountBytes, 0, stream, placement, 4);
		placement += 4;
		//Grab the bytes for the face count.
		byte[] faceCountBytes = BitConverter.GetBytes(this.NumFaces);
		//Insert them into the stream.
		Buffer.BlockCopy(faceCountBytes, 0, stream, placement, 4);
		placement += 4;
		//Loop over the vertices inserting the vertices into the stream.
		for (int i = 0; i < NumVerts; ++i)
		{
			Buffer.BlockCopy(this._verts[i].GetBytes(), 0, stream, placement, Vector3.Size);
			placement += Vector3.Size;
		}
		//Loop over the faces inserting the faces into the stream.
		for (int i = 0; i < NumFaces; ++i)
		{
			Buffer.BlockCopy(this._faces[i].GetBytes(), 0, stream, placement, Face.Size);
			placement += Face.Size;
		}
	}
}
}
