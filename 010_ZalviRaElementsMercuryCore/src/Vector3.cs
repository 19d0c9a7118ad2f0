using System;
using System.IO;

namespace ZalviRa.Elements.Mercury.Core
{
/// <summary>
/// Vector3 represents a 3 dimensional vector.
/// </summary>
public struct Vector3
{
	/// <summary>
	/// X Value.
	/// </summary>
	public readonly double _x;

	/// <summary>
	/// Y Value.
	/// </summary>
	public readonly double _y;

	/// <summary>
	/// Z Value.
	/// </summary>
	public readonly double _z;

	/// <summary>
	/// Constructor that sets all values in the vector with v.
	/// </summary>
	/// <param name="v">Value to set all values of a vector to.</param>
	public Vector3(double v)
	{
		_x = _y = _z = v;
	}

	/// <summary>
	/// Constructor that sets x value, y value and z value of the vector.
	/// </summary>
	/// <param name="x">Value to set x.</param>
	/// <param name="y">Value to set y.</param>
	/// <param name="z">Value to set z.</param>
	public Vector3(double x, double y, double z)
	{
		_x = x;
		_y = y;
		_z = z;
	}

	/// <summary>
	/// Creates a Vector3 given a buffer.
	/// </summary>
	/// <param name="buffer">Buffer with bytes to read.</param>
	public Vector3(byte[] buffer)
	{
		// The buffer needs at least 24 bytes: x, y, z as three 8-byte doubles at offsets 0, 8 and
		// 16, in the machine's byte order.
		this._x = BitConverter.ToDouble(buffer, 0);
		this._y = BitConverter.ToDouble(buffer, 8);
		this._z = BitConverter.ToDouble(buffer, 16);
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="vec">Vector to copy from.</param>
	public Vector3(Vector3 vec)
	{
		_x = vec._x;
		_y = vec._y;
		_z = vec._z;
	}

	/// <summary>
	/// Check whether two vectors are equal.
	/// </summary>
	/// <param name="obj">Vector to compare to.</param>
	/// <returns> Returns true if the vectors are equal, and false otherwise.</returns>
	public override bool Equals(Object obj)
	{
		// Exact double comparison per component, so NaN components make a vector unequal to
		// itself.
		return obj is Vector3 &&
			((Vector3)obj)._x == _x &&
			((Vector3)obj)._y == _y &&
			((Vector3)obj)._z == _z;
	}

	/// <summary>
	/// Overrides Object.GetHashCode.
	/// </summary>
	/// <returns>Returns the hash value of this object.</returns>
	public override int GetHashCode()
	{
		// Permuting components keeps the hash, e.g. (1, 2, 3) and (3, 2, 1) collide.
		return _x.GetHashCode() ^
			_y.GetHashCode() ^
			_z.GetHashCode();
	}

	/// <summary>
	/// Convert a Vector3 into a byte array.
	/// </summary>
	/// <returns>Byte[] containing the Vector3 data.</returns>
	public byte[] GetBytes()
	{
		byte[] buf = null;
		using (MemoryStream mem = new MemoryStream())
		{
			// The write order x, y, z matches the byte[] constructor, so GetBytes output
			// round-trips through it.
			mem.Write(BitConverter.GetBytes(this._x), 0, 8);
			mem.Write(BitConverter.GetBytes(this._y), 0, 8);
			mem.Write(BitConverter.GetBytes(this._z), 0, 8);
			// Always 24 bytes, matching Size, which Mesh uses to step through its vertex block.
			buf = mem.ToArray();
		}

		return buf;
	}

	//24 is the const size of a Vector3.
	/// <summary>
	/// Size of a Vector3.
	/// </summary>
	public static int Size { get { return 24; } }
}
}
