/*
 * Tests whether two rectangles overlap, each turned by Rotation radians about its top-left corner
 * moved by Origin. Intersects turns both rectangles' corners about their pivots, then runs the
 * separating-axis test on each rectangle's two edge normals; they intersect only when no axis
 * separates them. ChangePosition moves the rectangle but keeps Origin and Rotation.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace StarTrekGameAndroid.Systems
{
    /// <summary>
    /// A rectangle turned by Rotation about its top-left corner plus Origin, tested for overlap with
    /// another by separating axes.
    /// </summary>
    public class RotatedRectangle
    {
        private Rectangle m_Rectangle;

        public RotatedRectangle(Rectangle i_Rectangle, float i_Rotation)
        {
            m_Rectangle = i_Rectangle;
            Rotation = i_Rotation;
        }

        public int X { get { return m_Rectangle.X; } }
        public int Y { get { return m_Rectangle.Y; } }
        public int Width { get { return m_Rectangle.Width; } }
        public int Height { get { return m_Rectangle.Height; } }
        public Vector2 Origin { get; set; }
        public float Rotation { get; set; }

        public void ChangePosition(int i_X, int i_Y)
        {
            m_Rectangle.X = i_X;
            m_Rectangle.Y = i_Y;
        }

        public bool Intersects(RotatedRectangle i_Other)
        {
            Vector2[] corners = Corners();
            Vector2[] otherCorners = i_Other.Corners();
            return !isSeparatedAlongEdges(corners, otherCorners) && !isSeparatedAlongEdges(otherCorners, corners);
        }

        private Vector2[] Corners()
        {
            Vector2 pivot = new Vector2(X, Y) + Origin;
            // The matrix moves the pivot to zero, rotates about Z and moves it back; with Rotation
            // 0 the corners stay put, so a 10 by 10 rectangle at (0, 0) keeps its corner (10, 10).
            Matrix turn = Matrix.CreateTranslation(-pivot.X, -pivot.Y, 0) * Matrix.CreateRotationZ(Rotation) * Matrix.CreateTranslation(pivot.X, pivot.Y, 0);
            // The corners go round the rectangle in order, so each neighbouring pair is an edge,
            // which isSeparatedAlongEdges relies on.
            Vector2[] corners = { new Vector2(X, Y), new Vector2(X + Width, Y), new Vector2(X + Width, Y + Height), new Vector2(X, Y + Height) };
            return corners.Select(corner => Vector2.Transform(corner, turn)).ToArray();
        }

        /// <summary>True when the normal of one of the first rectangle's edges separates the two.</summary>
        private static bool isSeparatedAlongEdges(Vector2[] i_Corners, Vector2[] i_OtherCorners)
        {
            // Two edges are enough: the other two are parallel to them and give the same axes.
            for (int edge = 0; edge < 2; edge++)
            {
                Vector2 along = i_Corners[edge + 1] - i_Corners[edge];
                // The edge turned a quarter turn is its normal; it need not be unit length,
                // because both rectangles are projected onto the same axis and only the order of
                // the values is compared.
                Vector2 axis = new Vector2(-along.Y, along.X);
                float[] projections = i_Corners.Select(corner => Vector2.Dot(corner, axis)).ToArray();
                float[] otherProjections = i_OtherCorners.Select(corner => Vector2.Dot(corner, axis)).ToArray();
                // The strict comparisons mean rectangles that only touch count as intersecting:
                // projections [0, 10] and [10, 20] are not separated.
                if (projections.Max() < otherProjections.Min() || otherProjections.Max() < projections.Min())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
