using System;

namespace ZalviRa.Elements.Mercury.Core
{
/// <summary>
/// An object that is read from and written to an array of bytes.
/// </summary>
public interface ISerializable
{
	/// <summary>
	/// Reads the object from an array of bytes.
	/// </summary>
	/// <param name="stream">Source bytes.</param>
	void FromStream(Byte[] stream);

	/// <summary>
	/// Writes the object into an array of bytes.
	/// </summary>
	/// <param name="stream">Destination byte array</param>
	/// <param name="length">Length of the destination array</param>
	void ToStream(ref Byte[] stream, int length);
}
}
