/*
 * Vertex layout used by Cub's buffer and by Game1's vertex declaration: position, packed color,
 * normal and texture coordinate.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Magisterka3D
{
    public struct VertexPositionColorNormalTexture
    {
        public Vector3 Position;
        public Color Color;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;

        /// <summary>
        /// Stride: 12 + 4 + 12 + 8 = 36 bytes. Cub sizes its buffer and binds its stream with this
        /// value, so it must match the element offsets 0, 12, 16 and 28 below.
        /// </summary>
        public static int SizeInBytes = 36;
        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default,
                VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default,
                VertexElementUsage.Color, 0),
            new VertexElement(0, 16, VertexElementFormat.Vector3, VertexElementMethod.Default,
                VertexElementUsage.Normal, 0),
            new VertexElement(0, 28, VertexElementFormat.Vector2, VertexElementMethod.Default,
                VertexElementUsage.TextureCoordinate, 0)
        };

        public VertexPositionColorNormalTexture(Vector3 position, Color color,
            Vector3 normal, Vector2 textureCoordinate)
        {
            Position = position;
            Color = color;
            Normal = normal;
            TextureCoordinate = textureCoordinate;
        }

    }
}
