// Stand-in for the XNA Framework 4.0's value types: only the members that WindowsGame3 calls.
namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator +(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X + value2.X, value1.Y + value2.Y);
        }

        /// <summary>
        /// Only the offsets are added, so a default Matrix leaves the point where it is, whereas
        /// XNA's all-zero default Matrix would move every point to the origin.
        /// </summary>
        public static Vector2 Transform(Vector2 position, Matrix matrix)
        {
            return new Vector2(position.X + matrix.M41, position.Y + matrix.M42);
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// A translation: CreateTranslation is the only way the game makes a matrix, so the stand-in
    /// keeps its offsets alone.
    /// </summary>
    public struct Matrix
    {
        public float M41;
        public float M42;
        public float M43;

        public static Matrix CreateTranslation(Vector3 position)
        {
            Matrix matrix = new Matrix();
            matrix.M41 = position.X;
            matrix.M42 = position.Y;
            matrix.M43 = position.Z;
            return matrix;
        }

        public static Matrix Invert(Matrix matrix)
        {
            return CreateTranslation(new Vector3(-matrix.M41, -matrix.M42, -matrix.M43));
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left
        {
            get { return X; }
        }

        public int Right
        {
            get { return X + Width; }
        }

        public int Top
        {
            get { return Y; }
        }

        public int Bottom
        {
            get { return Y + Height; }
        }

        /// <summary>
        /// True when the two share some area; rectangles that only touch at an edge do not.
        /// </summary>
        public bool Intersects(Rectangle value)
        {
            return value.Left < Right && Left < value.Right && value.Top < Bottom && Top < value.Bottom;
        }
    }

    public struct Color
    {
        internal System.Drawing.Color _value;

        internal Color(System.Drawing.Color value)
        {
            _value = value;
        }

        public static Color White
        {
            get { return new Color(System.Drawing.Color.White); }
        }

        public static Color Black
        {
            get { return new Color(System.Drawing.Color.Black); }
        }

        public static Color LimeGreen
        {
            get { return new Color(System.Drawing.Color.LimeGreen); }
        }

        public static Color Red
        {
            get { return new Color(System.Drawing.Color.Red); }
        }

        public static Color CornflowerBlue
        {
            get { return new Color(System.Drawing.Color.CornflowerBlue); }
        }
    }
}
