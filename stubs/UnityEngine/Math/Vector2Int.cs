// Stand-in for UnityEngine.Vector2Int (Unity engine): real value maths.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2Int : IEquatable<Vector2Int>, IFormattable
    {
        int m_X;
        int m_Y;

        public Vector2Int(int x, int y)
        {
            m_X = x;
            m_Y = y;
        }

        public int x { get { return m_X; } set { m_X = value; } }
        public int y { get { return m_Y; } set { m_Y = value; } }

        public int this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m_X;
                    case 1: return m_Y;
                    default: throw new IndexOutOfRangeException("Invalid Vector2Int index addressed: " + index + "!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m_X = value; break;
                    case 1: m_Y = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector2Int index addressed: " + index + "!");
                }
            }
        }

        public static Vector2Int zero { get { return new Vector2Int(0, 0); } }
        public static Vector2Int one { get { return new Vector2Int(1, 1); } }
        public static Vector2Int up { get { return new Vector2Int(0, 1); } }
        public static Vector2Int down { get { return new Vector2Int(0, -1); } }
        public static Vector2Int left { get { return new Vector2Int(-1, 0); } }
        public static Vector2Int right { get { return new Vector2Int(1, 0); } }

        public void Set(int x, int y)
        {
            m_X = x;
            m_Y = y;
        }

        public int sqrMagnitude { get { return m_X * m_X + m_Y * m_Y; } }
        public float magnitude { get { return (float)Math.Sqrt(m_X * m_X + m_Y * m_Y); } }

        public static float Distance(Vector2Int a, Vector2Int b)
        {
            float dx = a.m_X - b.m_X, dy = a.m_Y - b.m_Y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        public static Vector2Int Min(Vector2Int lhs, Vector2Int rhs) { return new Vector2Int(Math.Min(lhs.m_X, rhs.m_X), Math.Min(lhs.m_Y, rhs.m_Y)); }
        public static Vector2Int Max(Vector2Int lhs, Vector2Int rhs) { return new Vector2Int(Math.Max(lhs.m_X, rhs.m_X), Math.Max(lhs.m_Y, rhs.m_Y)); }

        public static Vector2Int Scale(Vector2Int a, Vector2Int b) { return new Vector2Int(a.m_X * b.m_X, a.m_Y * b.m_Y); }

        public void Scale(Vector2Int scale)
        {
            m_X *= scale.m_X;
            m_Y *= scale.m_Y;
        }

        public void Clamp(Vector2Int min, Vector2Int max)
        {
            m_X = Math.Min(max.m_X, Math.Max(min.m_X, m_X));
            m_Y = Math.Min(max.m_Y, Math.Max(min.m_Y, m_Y));
        }

        public static Vector2Int FloorToInt(Vector2 v) { return new Vector2Int(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y)); }
        public static Vector2Int CeilToInt(Vector2 v) { return new Vector2Int(Mathf.CeilToInt(v.x), Mathf.CeilToInt(v.y)); }
        public static Vector2Int RoundToInt(Vector2 v) { return new Vector2Int(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y)); }

        public static implicit operator Vector2(Vector2Int v) { return new Vector2(v.m_X, v.m_Y); }
        public static explicit operator Vector3Int(Vector2Int v) { return new Vector3Int(v.m_X, v.m_Y, 0); }

        public static Vector2Int operator -(Vector2Int v) { return new Vector2Int(-v.m_X, -v.m_Y); }
        public static Vector2Int operator +(Vector2Int a, Vector2Int b) { return new Vector2Int(a.m_X + b.m_X, a.m_Y + b.m_Y); }
        public static Vector2Int operator -(Vector2Int a, Vector2Int b) { return new Vector2Int(a.m_X - b.m_X, a.m_Y - b.m_Y); }
        public static Vector2Int operator *(Vector2Int a, Vector2Int b) { return new Vector2Int(a.m_X * b.m_X, a.m_Y * b.m_Y); }
        public static Vector2Int operator *(int a, Vector2Int b) { return new Vector2Int(a * b.m_X, a * b.m_Y); }
        public static Vector2Int operator *(Vector2Int a, int b) { return new Vector2Int(a.m_X * b, a.m_Y * b); }
        public static Vector2Int operator /(Vector2Int a, int b) { return new Vector2Int(a.m_X / b, a.m_Y / b); }

        public static bool operator ==(Vector2Int lhs, Vector2Int rhs) { return lhs.m_X == rhs.m_X && lhs.m_Y == rhs.m_Y; }
        public static bool operator !=(Vector2Int lhs, Vector2Int rhs) { return !(lhs == rhs); }

        public bool Equals(Vector2Int other) { return this == other; }
        public override bool Equals(object other) { return other is Vector2Int && Equals((Vector2Int)other); }
        public override int GetHashCode() { return m_X.GetHashCode() ^ (m_Y.GetHashCode() << 2); }

        public override string ToString() { return ToString(null, null); }
        public string ToString(string format) { return ToString(format, null); }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (formatProvider == null) formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            return "(" + m_X.ToString(format, formatProvider) + ", " + m_Y.ToString(format, formatProvider) + ")";
        }
    }
}
