using System;

namespace ZalviRa.Elements.Mercury.Core
{
/// <summary>
/// Vector2 represents a 2 dimensional vector.
/// </summary>
public struct Vector2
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
	/// Constructor that sets all values in the vector with v.
	/// </summary>
	/// <param name="v">Value to set all values of a vector to.</param>
	public Vector2(double v)
	{
		// Both components get the same value, so new Vector2(v) equals new Vector2(v, v).
		_x = _y = v;
	}

	/// <summary>
	/// Constructor that sets x value and y value of the vector.
	/// </summary>
	/// <param name="x">Value to set x.</param>
	/// <param name="y">Value to set y.</param>
	public Vector2(double x, double y)
	{
		_x = x;
		_y = y;
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="vec">Vector to copy from.</param>
	public Vector2(Vector2 vec)
	{
		_x = vec._x;
		_y = vec._y;
	}

	/// <summary>
	/// Check whether two vectors are equal.
	/// </summary>
	/// <param name="obj">Vector to compare to.</param>
	/// <returns> Returns true if the vectors are equal, and false otherwise.</returns>
	public override bool Equals(Object obj)
	{
		// Components are compared with exact double equality, so NaN components never compare
		// equal and tiny rounding differences count as unequal.
		return obj is Vector2 &&
			((Vector2)obj)._x == _x &&
			((Vector2)obj)._y == _y;
	}

	/// <summary>
	/// Overrides Object.GetHashCode.
	/// </summary>
	/// <returns>Returns the hash value of this object.</returns>
	public override int GetHashCode()
	{
		// XOR of the component hashes means (a, b) and (b, a) hash the same; equal vectors still
		// always hash equal.
		return _x.GetHashCode() ^
			_y.GetHashCode();
	}
}
}
