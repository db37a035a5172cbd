/*
 * Holds an integer rectangle as position X, Y and size Width, Height, all set by one constructor.
 */
namespace Microsoft.Xna.Framework {
    public struct Rectangle {
        public int Height;
        public int Width;
        public int X;
        public int Y;

        public Rectangle( int x, int y, int width, int height ) {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
