// Stand-in for the Unity engine: the vector, rotation and rectangle types the scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).n.Length(); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From (N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		internal N.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator * (Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.n, a.q)); }
		internal static Quaternion Inverse (Quaternion a) { return new Quaternion { q = N.Quaternion.Inverse(a.q) }; }
		// Unity's order: z, then x, then y, in degrees.
		internal static Quaternion Euler (Vector3 e) {
			const float r = MathF.PI / 180;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(e.y * r, e.x * r, e.z * r) };
		}
		// Forward along the given direction, up as near world up as it can be; straight up or down
		// takes world back or forward as its up.
		internal static Quaternion LookRotation (Vector3 forward) {
			N.Vector3 f = N.Vector3.Normalize(forward.n), up = N.Vector3.UnitY;
			if (MathF.Abs(f.Y) > 0.9999f) up = -N.Vector3.UnitZ * MathF.Sign(f.Y);
			N.Vector3 r = N.Vector3.Normalize(N.Vector3.Cross(up, f)), u = N.Vector3.Cross(f, r);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)) };
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains (float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
		/// <summary>
		/// Formats as x,y widthxheight, unlike Unity's (x:…, y:…, width:…, height:…) form; the
		/// host's screen text and the tests read this shape.
		/// </summary>
		public override string ToString () { return x + "," + y + " " + width + "x" + height; }
	}
}
