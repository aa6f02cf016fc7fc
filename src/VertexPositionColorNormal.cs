/*
 * Vertex layout with position, packed color and normal, together with the element table that tells
 * the device where each field sits in memory.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Magisterka3D
{
    public struct VertexPositionColorNormal
    {
        public Vector3 Position;
        public Color Color;
        public Vector3 Normal;

        /// <summary>
        /// Stride: 12 bytes of position, 4 of packed color and 12 of normal, 28 in total; the
        /// offsets 0, 12 and 16 below must stay consistent with it and with the field order.
        /// </summary>
        public static int SizeInBytes = 28;
        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default,
                VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default,
                VertexElementUsage.Color, 0),
            new VertexElement(0, 16, VertexElementFormat.Vector3, VertexElementMethod.Default,
                VertexElementUsage.Normal, 0)
        };

        public VertexPositionColorNormal(Vector3 position, Color color, Vector3 normal)
        {
            Position = position;
            Color = color;
            Normal = normal;
       }
    }
}
