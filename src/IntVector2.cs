/*
 * Holds an integer 2D vector with conversions from Unity vectors, component-wise arithmetic and
 * equality.
 */
using UnityEngine;
using System;

[Serializable]
public struct IntVector2 
{
	public int x;
	public int y;
	public static readonly IntVector2 zero = new IntVector2(0, 0);
	public static readonly IntVector2 one = new IntVector2(1, 1);
	public static readonly IntVector2 up = new IntVector2(0, 1);
	public static readonly IntVector2 down = new IntVector2(0, -1);
	public static readonly IntVector2 left = new IntVector2(-1, 0);
	public static readonly IntVector2 right = new IntVector2(1, 0);
	
	public IntVector2(int _x, int _y) {
		x = _x;
		y = _y;
	}
	
	/// <summary>
	/// The casts truncate toward zero, so (1.7, -1.7) becomes (1, -1).
	/// </summary>
	public IntVector2(Vector2 _vec) {
		x = (int)_vec.x;
		y = (int)_vec.y;
	}
	
	public override bool Equals (object obj)
	{
		return this == (IntVector2)obj;
	}
	
	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}
	
	/// <summary>
	/// 掛け算の代替
	/// </summary>
	/// <param name="_vec1">_vec1.</param>
	/// <param name="_vec2">_vec2.</param>
	public static IntVector2 Scale(IntVector2 _vec1, IntVector2 _vec2) {
		return new IntVector2 (_vec1.x * _vec2.x, _vec1.y * _vec2.y);
	}
	
	/// <summary>
	/// クランプは暨
	/// </summary>
	/// <param name="_vec">_vec.</param>
	/// <param name="_min">Minimum.</param>
	/// <param name="_max">Max.</param>
	public static IntVector2 Clamp(IntVector2 _vec, int _min, int _max) {
		// The same bounds apply to both axes: (5, -3) clamped to 0..4 gives (4, 0).
		return new IntVector2(Mathf.Clamp(_vec.x, _min, _max), Mathf.Clamp(_vec.y, _min, _max));
	}
	
	public Vector2 ToVector2() {
		return new Vector2 (x, y);
	}
	
	public Vector3 ToVector3() {
		return new Vector3 (x, y, 0);
	}
	
	// _vecをIntVector2にキャスト
	public static implicit operator IntVector2(Vector2 _vec) {
		return new IntVector2(_vec);
	}
	
	// _vecをIntVector2にキャスト
	public static implicit operator IntVector2(Vector3 _vec) {
		return new IntVector2(_vec);
	}
	
	// IntVectorの足し算
	public static IntVector2 operator + (IntVector2 _vec1, IntVector2 _vec2) {
		return new IntVector2 (_vec1.x + _vec2.x, _vec1.y + _vec2.y);
	}
	
	// IntVectorの引き算
	public static IntVector2 operator - (IntVector2 _vec1, IntVector2 _vec2) {
		return new IntVector2 (_vec1.x - _vec2.x, _vec1.y - _vec2.y);
	}
	
	// 掛け算
	public static IntVector2 operator * (IntVector2 _vec, int _val) {
		// The struct arrives as a copy, so changing _vec here leaves the caller's value untouched.
		_vec.x *= _val;
		_vec.y *= _val;
		return _vec;
	}

	// 割り算
	public static IntVector2 operator / (IntVector2 _vec, int _val) {
		// Integer division truncates toward zero, so (7, -7) / 2 gives (3, -3); a zero divisor
		// throws DivideByZeroException.
		_vec.x /= _val;
		_vec.y /= _val;
		return _vec;
	}
	
	// 掛け算
	public static IntVector2 operator * (IntVector2 _vec, IntVector2 _val) {
		// Multiplies component by component, which gives the same result as Scale.
		_vec.x *= _val.x;
		_vec.y *= _val.y;
		return _vec;
	}
	
	// IntVectorの等価
	public static bool operator == (IntVector2 _vec1, IntVector2 _vec2) {
		// Both components must match exactly; Equals also goes through this operator after
		// casting.
		return (_vec1.x == _vec2.x && _vec1.y == _vec2.y);
	}
	
	// IntVectorの不等価
	public static bool operator != (IntVector2 _vec1, IntVector2 _vec2) {
		return !(_vec1 == _vec2);
	}
}
