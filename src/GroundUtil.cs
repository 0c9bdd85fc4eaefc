/*
 * Horizontal point-in-strip tests and gizmo outlines for road pieces. Each IsPointInQuad builds
 * four corners by pushing two centre points sideways by w. The sideways direction is either
 * perpendicular to the segment in the XZ plane or a Transform's right axis. The corners' heights
 * are set to P's height and passed to IsPointInRect, which compares sums of triangle areas. The
 * DrawQuad overloads build the same corners without changing their heights and draw the outline
 * with magenta Gizmos lines.
 */
using UnityEngine;

class GroundUtil {
	/// <summary>
	/// The A end is oriented by the A→B direction and the B end by B→C, so C only tilts the far
	/// edge. Cross(dir, up) is the horizontal perpendicular: for dir (0,0,1) it gives (-1,0,0).
	/// With A at the origin and w = 2, WAL = (-2,0,0) and WAR = (2,0,0), so the strip is 2w wide.
	/// </summary>
	public static bool IsPointInQuad (Vector3 P,Vector3 A,Vector3 B,Vector3 C,float w ) {
		// The parameters are struct copies, so setting every height to P's only makes the test
		// two-dimensional and leaves the caller's vectors unchanged.
		C.y =B.y = A.y =P.y;
		Vector3 BA = (B - A);
		// If A and B are at the same horizontal spot, the cross product is zero, normalized stays
		// zero, and both A corners fall onto A.
		Vector3 SA = Vector3.Cross(BA,Vector3.up).normalized;
		Vector3 WAL = A + SA * w;
		Vector3 WAR = A - SA * w;
		
		Vector3 BC = (C - B);
		Vector3 SB = Vector3.Cross(BC,Vector3.up).normalized;
		Vector3 WBL = B + SB * w;
		Vector3 WBR = B - SB * w;
		
		return IsPointInRect(P,WAL,WAR,WBL, WBR);
	}
	public static bool IsPointInQuad(Vector3 P,Transform ATR,Vector3 B,float w) {
		Vector3 A = ATR.position;
		// For a transform facing along the segment, Cross(dir, up) points to -right, so negating
		// right keeps the L/R corners on the same sides as the other end.
		Vector3 Aright = -ATR.right;
		A.y = B.y = P.y;		
		Vector3 WAL = A + Aright * w;
		Vector3 WAR = A - Aright * w;
		
		Vector3 BA = (B - A);
		Vector3 SB = Vector3.Cross(BA,Vector3.up).normalized;
		Vector3 WBL = B + SB * w;
		Vector3 WBR = B - SB * w;

		return IsPointInRect(P,WAL,WAR,WBL, WBR);	
	}
	public static bool IsPointInQuad(Vector3 P,Vector3 A,Transform BTR,float w) {
		Vector3 B = BTR.position;
		Vector3 Bright = -BTR.right;
		A.y = B.y = P.y;
		
		Vector3 AB = (B - A);
		Vector3 SA = Vector3.Cross(AB,Vector3.up).normalized;
		Vector3 WAL = A + SA * w;
		Vector3 WAR = A - SA * w;
		Vector3 WBL = B + Bright * w;
		Vector3 WBR = B - Bright * w;

		return IsPointInRect(P,WAL,WAR,WBL, WBR);	
	}
	public static bool IsPointInQuad(Vector3 P,Transform ATR,Transform BTR,float w) {
		Vector3 A = ATR.position;
		Vector3 B = BTR.position;
		B.y = A.y = P.y;		
		// Both ends use their own right axis, with the L corner on the -right side and the R
		// corner on the +right side.
		Vector3 WAL = A - ATR.right * w;
		Vector3 WAR = A + ATR.right * w;
		Vector3 WBL = B - BTR.right * w;
		Vector3 WBR = B + BTR.right * w;
		
		return IsPointInRect(P,WAL,WAR,WBL, WBR);
	}
	
	/// <summary>
	/// The corner construction matches the first IsPointInQuad, but the heights are kept, so the
	/// outline follows the real elevations.
	/// </summary>
	public static void DrawQuad(Vector3 A,Vector3 B, Vector3 C,float w) {
		Vector3 BA = (B - A);
		Vector3 SA = Vector3.Cross(BA,Vector3.up).normalized;
		Vector3 WAL = A + SA * w;
		Vector3 WAR = A - SA * w;
		
		Vector3 BC = (C - B);
		Vector3 SB = Vector3.Cross(BC,Vector3.up).normalized;
		Vector3 WBL = B + SB * w;
		Vector3 WBR = B - SB * w;
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(WAL, WAR);
		Gizmos.DrawLine(WAR, WBR);
		Gizmos.DrawLine(WBR, WBL);
		Gizmos.DrawLine(WBL, WAL);
	}
	
	public static void DrawQuad(Transform ATR,Transform BTR, float w) {
		Vector3 A = ATR.position;
		Vector3 B = BTR.position;
		Vector3 WAL = A - ATR.right * w;
		Vector3 WAR = A + ATR.right * w;
		Vector3 WBL = B - BTR.right * w;
		Vector3 WBR = B + BTR.right * w;
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(WAL, WAR);
		Gizmos.DrawLine(WAR, WBR);
		Gizmos.DrawLine(WBR, WBL);
		Gizmos.DrawLine(WBL, WAL);
	}
	
	public static void DrawQuad(Vector3 A,Transform Btr, float w) {
		Vector3 B = Btr.position;
		Vector3 Bright = -Btr.right;
		
		Vector3 AB = (B - A);
		Vector3 SA = Vector3.Cross(AB,Vector3.up).normalized;
		Vector3 WAL = A + SA * w;
		Vector3 WAR = A - SA * w;
		Vector3 WBL = B + Bright * w;
		Vector3 WBR = B - Bright * w;
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(WAL, WAR);
		Gizmos.DrawLine(WAR, WBR);
		Gizmos.DrawLine(WBR, WBL);
		Gizmos.DrawLine(WBL, WAL);
	}
	
	public static void DrawQuad(Transform Atr,Vector3 B, float w) {
		Vector3 A = Atr.position;
		Vector3 Aright = -Atr.right;
		
		Vector3 BA = (B - A);
		Vector3 SB = Vector3.Cross(BA,Vector3.up).normalized;
		Vector3 WAL = A + Aright * w;
		Vector3 WAR = A - Aright * w;
		Vector3 WBL = B + SB * w;
		Vector3 WBR = B - SB * w;
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine(WAL, WAR);
		Gizmos.DrawLine(WAR, WBR);
		Gizmos.DrawLine(WBR, WBL);
		Gizmos.DrawLine(WBL, WAL);
	}
	
	/// <summary>
	/// The corners arrive as WAL, WAR, WBL, WBR, so A-B and C-D are the end edges and A-C and B-D
	/// are the sides. S splits the shape along the B-C diagonal. A point inside makes the four
	/// triangles exactly cover the shape, while a point outside makes their sum larger. Example:
	/// for a 2x2 square, S = 4, and the centre gives four triangles of area 1 each, so S1 = 4 and
	/// the result is true. The 0.1 tolerance is an absolute area, so points barely outside can
	/// still pass.
	/// </summary>
	static bool IsPointInRect(Vector3 P,Vector3 A,Vector3 B,Vector3 C, Vector3 D) {
		float S = TriangleArea(A, B, C) + TriangleArea(B, C, D);
		float S1 = TriangleArea(A, P, C) + TriangleArea(A, P, B) + TriangleArea(B, P, D) + TriangleArea(C, P, D);
		if (Mathf.Abs(S1 - S) < 0.1f) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Heron's formula uses only the three side lengths. For nearly collinear points the product is
	/// close to zero, and rounding can push it negative, in which case Sqrt returns NaN.
	/// </summary>
	static float TriangleArea(Vector3 A, Vector3 B, Vector3 C) {
		float AB = (A - B).magnitude;
		float BC = (B - C).magnitude;
		float CA = (C - A).magnitude;
		float s = (AB + BC + CA) * 0.5f;
		return Mathf.Sqrt(s * (s - AB) * (s - BC) * (s - CA));
	}
}
