/*
 * Precomputed float constants: PI, twice PI, PI divided by various integers, and the reciprocals
 * 1/n of many integers. Callers can multiply by one of these values instead of dividing.
 */
using Sce.PlayStation.Core;

/// <summary>
/// 算術系定数
/// </summary>
class MathConstants{

/// <summary>
/// 円周率
/// </summary>
public const float PI =  3.1415927f;
/// <summary>
/// DPI is a full circle in radians, 2·PI.
/// </summary>
public const float DPI =  6.2831855f;	  // 2倍
/// <summary>
/// Despite the naming, each _nPI value is PI divided by n, not n times PI. For example, _2PI =
/// 3.1415927 / 2 = 1.5707964, a quarter turn in radians.
/// </summary>
public const float _2PI = 1.5707964f;	// 1/2
public const float _3PI = 1.0471976f;	// 1/3
public const float _4PI = 0.7853982f;	// 1/4
public const float _5PI = 0.62831855f;	// 1/5
public const float _6PI = 0.5235988f;	// 1/6
public const float _7PI = 0.44879895f;	// 1/7
public const float _8PI = 0.3926991f;	// 1/8
public const float _9PI = 0.34906587f;	// 1/9
public const float _10PI = 0.31415927f;	// 1/10
public const float _12PI = 0.2617994f;	// 1/12
public const float _16PI = 0.19634955f;	// 1/16
public const float _24PI = 0.1308997f;	// 1/24
public const float _32PI = 0.09817477f;	// 1/32
public const float _48PI = 0.06544985f;	// 1/48
public const float _64PI = 0.049087387f;	// 1/64
public const float _96PI = 0.032724924f;	// 1/96
public const float _128PI = 0.024543693f;	// 1/128
public const float _256PI = 0.012271847f;	// 1/256
/// <summary>
/// The _nF constants are plain reciprocals 1/n as floats. Values with no exact binary form, such as
/// _3F, are rounded to the nearest float (0.33333334), so multiplying by them can differ in the
/// last bit from dividing by n.
/// </summary>
public const float _2F = 0.5f;			// 1/2
public const float _3F = 0.33333334f;		// 1/3
public const float _4F = 0.25f;			// 1/4
public const float _5F = 0.2f;			// 1/5
public const float _6F = 0.16666667f;		// 1/6
public const float _7F = 0.14285715f;		// 1/7
public const float _8F = 0.125f;			// 1/8
public const float _9F = 0.11111111f;		// 1/9
public const float _10F = 0.1f;			// 1/10
public const float _12F = 0.083333336f;	// 1/12
public const float _14F = 0.071428575f;	// 1/14
public const float _16F = 0.0625f;		// 1/16
public const float _20F = 0.05f;			// 1/20
public const float _24F = 0.041666668f;	// 1/24
public const float _28F = 0.035714287f;	// 1/28
/// <summary>
/// Power-of-two reciprocals such as _32F, _64F and _1024F are exact in float. Multiplying by them
/// gives the same result as dividing by n for normal-range values.
/// </summary>
public const float _32F = 0.03125f;		// 1/32
public const float _40F = 0.025f;			// 1/40
public const float _48F = 0.020833334f;	// 1/48
public const float _56F = 0.017857144f;	// 1/56
public const float _64F = 0.015625f;		// 1/64
public const float _72F = 0.013888889f;	// 1/72
public const float _80F = 0.0125f;		// 1/80
public const float _96F = 0.010416667f;	// 1/96
public const float _128F = 0.0078125f;	// 1/128
public const float _192F = 0.0052083335f;	// 1/192
public const float _256F = 0.00390625f;	// 1/256
public const float _384F = 0.0026041667f;	// 1/384
public const float _512F = 0.001953125f;	// 1/512
public const float _768F = 0.0013020834f;	// 1/768
public const float _1024F = 0.0009765625f;	// 1/1024
public const float _2048F = 0.00048828125f;	// 1/2048
public const float _4096F = 0.00024414062f;	// 1/4096

}
