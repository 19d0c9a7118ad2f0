using System;
namespace ZalviRa.Elements.Mercury.Core
{
	/// <summary>
	/// A 4x4 Matrix repersents the rotation, translation, and scaling of a 3d object in the 4th dimension.
	/// </summary>
	public struct Matrix
	{
		#region Fields
		private double _m11;
		private double _m21;
		private double _m31;
		private double _m41;
		private double _m12;
		private double _m22;
		private double _m32;
		private double _m42;
		private double _m13;
		private double _m23;
		private double _m33;
		private double _m43;
		private double _m14;
		private double _m24;
		private double _m34;
		private double _m44;
		#endregion

		#region Constructors
		/// <summary>
		/// A constructor that takes in all the fields.
		/// </summary>
		/// <param name="m11">M11 Field</param>
		/// <param name="m12">M12 Field</param>
		/// <param name="m13">M13 Field</param>
		/// <param name="m14">M14 Field</param>
		/// <param name="m21">M21 Field</param>
		/// <param name="m22">M22 Field</param>
		/// <param name="m23">M23 Field</param>
		/// <param name="m24">M24 Field</param>
		/// <param name="m31">M31 Field</param>
		/// <param name="m32">M32 Field</param>
		/// <param name="m33">M33 Field</param>
		/// <param name="m34">M34 Field</param>
		/// <param name="m41">M41 Field</param>
		/// <param name="m42">M42 Field</param>
		/// <param name="m43">M43 Field</param>
		/// <param name="m44">M44 Field</param>
		private Matrix(double m11, double m12, double m13, double m14, double m21, double m22, double  m23, double m24, double m31
			, double m32, double m33, double m34, double m41, double m42, double m43, double m44)
		{
			// Parameters arrive row by row (m11, m12, m13, m14, ...) while the fields are declared
			// column by column; each field is still matched by name, so the declaration order does
			// not affect the values.
			_m11 = m11;
			_m21 = m21;
			_m31 = m31;
			_m41 = m41;
			_m12 = m12;
			_m22 = m22;
			_m32 = m32;
			_m42 = m42;
			_m13 = m13;
			_m23 = m23;
			_m33 = m33;
			_m43 = m43;
			_m14 = m14;
			_m24 = m24;
			_m34 = m34;
			_m44 = m44;
		}

		/// <summary>
		/// A copy constructor.
		/// </summary>
		/// <param name="matrix">Matrix to copy from.</param>
		public Matrix(Matrix matrix) 
		{
			// All sixteen fields must be listed here and in Equals and GetHashCode; a field added
			// to one and not the others makes equal matrices compare or hash differently.
			this._m11 = matrix._m11;
			this._m21 = matrix._m21;
			this._m31 = matrix._m31;
			this._m41 = matrix._m41;
			this._m12 = matrix._m12;
			this._m22 = matrix._m22;
			this._m32 = matrix._m32;
			this._m42 = matrix._m42;
			this._m13 = matrix._m13;
			this._m23 = matrix._m23;
			this._m33 = matrix._m33;
			this._m43 = matrix._m43;
			this._m14 = matrix._m14;
			this._m24 = matrix._m24;
			this._m34 = matrix._m34;
			this._m44 = matrix._m44;
		}
		/// <summary>
		/// Returns whether the matrices are equal.
		/// </summary>
		/// <param name="obj">Matrix to compare to.</param>
		/// <returns>Returns true if the matrices are equal, and false otherwise.</returns>
		public override bool Equals(object obj)
		{
			// Exact double comparison of all sixteen entries, so a matrix holding NaN never equals
			// itself, and results of different but equivalent arithmetic may differ.
			return obj is Matrix &&
			_m11 == ((Matrix)obj)._m11 && _m21 == ((Matrix)obj)._m21 && _m31 == ((Matrix)obj)._m31 && _m41 == ((Matrix)obj)._m41 &&
			_m12 == ((Matrix)obj)._m12 && _m22 == ((Matrix)obj)._m22 && _m32 == ((Matrix)obj)._m32 && _m42 == ((Matrix)obj)._m42 &&
			_m13 == ((Matrix)obj)._m13 && _m23 == ((Matrix)obj)._m23 && _m33 == ((Matrix)obj)._m33 && _m43 == ((Matrix)obj)._m43 &&
			_m14 == ((Matrix)obj)._m14 && _m24 == ((Matrix)obj)._m24 && _m34 == ((Matrix)obj)._m34 && _m44 == ((Matrix)obj)._m44;
		}

		/// <summary>
		/// Overrides Object.GetHashCode.
		/// </summary>
		/// <returns>Returns the hash value of this object.</returns>
		public override int GetHashCode()
		{
			// XOR of all entries means matrices whose entries are permuted, such as a matrix and
			// its transpose, hash the same.
			return _m11.GetHashCode() ^ _m21.GetHashCode() ^ _m31.GetHashCode() ^ _m41.GetHashCode() ^
			_m12.GetHashCode() ^ _m22.GetHashCode() ^ _m32.GetHashCode() ^ _m42.GetHashCode() ^
			_m13.GetHashCode() ^ _m23.GetHashCode() ^ _m33.GetHashCode() ^ _m43.GetHashCode() ^
			_m14.GetHashCode() ^ _m24.GetHashCode() ^ _m34.GetHashCode() ^ _m44.GetHashCode();
		}
		#endregion
	}
}
