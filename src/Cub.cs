/*
 * Builds a textured box centered on the origin as a fixed vertex buffer and draws it with its own
 * copy of a BasicEffect. The constructor halves the given sizes, lays out six faces of two
 * triangles each with per-face normals and texture coordinates, and uploads all 36 vertices once.
 * Content then attaches a texture to the cloned effect, and Draw renders the buffer as 12
 * triangles whenever CanDrow is true. Draw does not set a vertex declaration, so the device must
 * already hold one matching VertexPositionColorNormalTexture when it runs.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Magisterka3D
{
    class Cub 
    {
        /// <summary>
        /// Device passed to the constructor; used for the effect clone, the vertex buffer and every
        /// draw call.
        /// </summary>
        GraphicsDevice gd = null;
        /// <summary>
        /// Holds the 36 vertices written once in the constructor and never rewritten, so the box
        /// size is fixed at construction.
        /// </summary>
        VertexBuffer buforWerteksow = null;
        /// <summary>
        /// Private clone of the effect given to the constructor, so texture changes made by Content
        /// stay on this box and do not reach the caller's effect.
        /// </summary>
        BasicEffect efekt = null;

        /// <summary>
        /// Starts true; when false, Draw returns without touching the device.
        /// </summary>
        private bool canDrow = true;
        public BasicEffect Efekt
        {
            get { return efekt; }
            set { efekt = value; }
        }

        public bool CanDrow
        {
            get { return canDrow; }
            set { canDrow = value; }
        }

        public Cub(GraphicsDevice gd, BasicEffect efekt, float dx, float dy, float dz, Color? kolor)
        {
            // Halve the edge lengths so the corners sit at plus and minus half size; for dx = 2
            // the box spans x from -1 to 1.
            dx /= 2;
            dy /= 2;
            dz /= 2;

            this.gd = gd;
            // The clone must exist before Content and Draw, which both work on this copy.
            this.efekt = (BasicEffect)efekt.Clone(gd);

            // Texture corners: index 0 is (0,0) top-left, 1 is (0,1) bottom-left, 2 is (1,0)
            // top-right, 3 is (1,1) bottom-right.
            Vector2[] textureCoordinates =
                    {
                        new Vector2(0, 0),
                        new Vector2(0, 1),
                        new Vector2(1, 0),
                        new Vector2(1, 1),
                    };

            // Corners 0 to 3 go around the +Z face counterclockwise from bottom-left, and 4 to 7
            // are the same corners on the -Z face, so corners i and i+4 differ only in z.
            Vector3[] verticesPositions =
                    {
                        new Vector3(-dx, -dy, dz),
                        new Vector3(dx, -dy, dz),
                        new Vector3(dx, dy, dz),
                        new Vector3(-dx, dy, dz),
                        new Vector3(-dx, -dy, -dz),
                        new Vector3(dx, -dy, -dz),
                        new Vector3(dx, dy, -dz),
                        new Vector3(-dx, dy, -dz)
                     };

            // All three face groups use white.
            Color normalVerticesColor = Color.White;
            Color topVerticesColor = Color.White;
            Color sideVerticesColor = Color.White;


            // The six faces are written out as a plain triangle list because neighbouring faces
            // need different normals and texture coordinates at a shared corner. Faces run +Z, -Z,
            // +Y, -Y, -X, +X. On the +Z face the first triangle is corners 3, 2, 0 (top-left,
            // top-right, bottom-left), which is clockwise seen from +Z. The texture is mapped
            // upright there: corner 3 gets (0,0) and corner 1 gets (1,1).
            VertexPositionColorNormalTexture[] vertices = {
                new VertexPositionColorNormalTexture(verticesPositions[3], normalVerticesColor,
                   Vector3.UnitZ, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[2], normalVerticesColor,
                   Vector3.UnitZ, textureCoordinates[2]),
                   new VertexPositionColorNormalTexture(verticesPositions[0], normalVerticesColor,
                   Vector3.UnitZ, textureCoordinates[1]),
                   new VertexPositionColorNormalTexture(verticesPositions[0], normalVerticesColor,
                   Vector3.UnitZ, textureCoordinates[1]),
                   new VertexPositionColorNormalTexture(verticesPositions[2], normalVerticesColor,
                   Vector3.UnitZ, textureCoordinates[2]),
                   new VertexPositionColorNormalTexture(verticesPositions[1], normalVerticesColor,
                   Vector3.UnitZ, textureCoordinates[3]),

                   new VertexPositionColorNormalTexture(verticesPositions[7], normalVerticesColor,
                   -Vector3.UnitZ, textureCoordinates[2]),
                   new VertexPositionColorNormalTexture(verticesPositions[4], normalVerticesColor,
                   -Vector3.UnitZ, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[6], normalVerticesColor,
                   -Vector3.UnitZ, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[6], normalVerticesColor,
                   -Vector3.UnitZ, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[4], normalVerticesColor,
                   -Vector3.UnitZ, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[5], normalVerticesColor,
                   -Vector3.UnitZ, textureCoordinates[1]),

                   new VertexPositionColorNormalTexture(verticesPositions[3], topVerticesColor,
                   Vector3.UnitY, textureCoordinates[1]),
                   new VertexPositionColorNormalTexture(verticesPositions[7], topVerticesColor,
                   Vector3.UnitY, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[2], topVerticesColor,
                   Vector3.UnitY, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[2], topVerticesColor,
                   Vector3.UnitY, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[7], topVerticesColor,
                   Vector3.UnitY, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[6], topVerticesColor,
                   Vector3.UnitY, textureCoordinates[2]),

                   new VertexPositionColorNormalTexture(verticesPositions[0], topVerticesColor,
                   -Vector3.UnitY, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[1], topVerticesColor,
                   -Vector3.UnitY, textureCoordinates[2]),
                   new VertexPositionColorNormalTexture(verticesPositions[4], topVerticesColor,
                   -Vector3.UnitY, textureCoordinates[1]),
                   new VertexPositionColorNormalTexture(verticesPositions[4], topVerticesColor,
                   -Vector3.UnitY, textureCoordinates[1]),
                   new VertexPositionColorNormalTexture(verticesPositions[1], topVerticesColor,
                   -Vector3.UnitY, textureCoordinates[2]),
                   new VertexPositionColorNormalTexture(verticesPositions[5], topVerticesColor,
                   -Vector3.UnitY, textureCoordinates[3]),

                   new VertexPositionColorNormalTexture(verticesPositions[3], sideVerticesColor,
                   -Vector3.UnitX, textureCoordinates[2]),
                   new VertexPositionColorNormalTexture(verticesPositions[0], sideVerticesColor,
                   -Vector3.UnitX, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[7], sideVerticesColor,
                   -Vector3.UnitX, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[7], sideVerticesColor,
                   -Vector3.UnitX, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[0], sideVerticesColor,
                   -Vector3.UnitX, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[4], sideVerticesColor,
                   -Vector3.UnitX, textureCoordinates[1]),

                   new VertexPositionColorNormalTexture(verticesPositions[1], sideVerticesColor,
                   Vector3.UnitX, textureCoordinates[1]),
                   new VertexPositionColorNormalTexture(verticesPositions[2], sideVerticesColor,
                   Vector3.UnitX, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[5], sideVerticesColor,
                   Vector3.UnitX, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[5], sideVerticesColor,
                   Vector3.UnitX, textureCoordinates[3]),
                   new VertexPositionColorNormalTexture(verticesPositions[2], sideVerticesColor,
                   Vector3.UnitX, textureCoordinates[0]),
                   new VertexPositionColorNormalTexture(verticesPositions[6], sideVerticesColor,
                   Vector3.UnitX, textureCoordinates[2])

            };

            // Buffer size is vertex count times stride: 36 vertices of 36 bytes each is 1296
            // bytes, so it depends on SizeInBytes matching the real struct layout.
            buforWerteksow = new VertexBuffer(gd, vertices.Count() * VertexPositionColorNormalTexture.SizeInBytes,
                BufferUsage.WriteOnly);
            buforWerteksow.SetData(vertices);
        }

        /// <summary>
        /// Sets the texture and turns texturing on for this box's effect only; until it is called,
        /// the box draws with whatever texture settings were cloned.
        /// </summary>
        public void Content(  Texture2D texture)
        {
            efekt.Texture = texture;
            efekt.TextureEnabled = true;
        }

        public void Draw()
        {
            // When CanDrow is false nothing is drawn, and the effect's Begin and End are skipped
            // too.
            if (canDrow)
            {
                efekt.Begin();
                foreach (EffectPass pass in efekt.CurrentTechnique.Passes)
                {
                    pass.Begin();
                    // Stream 0 is bound to this box's buffer with a 36-byte stride inside each
                    // pass, so a buffer left bound by an earlier draw is replaced.
                    gd.Vertices[0].SetSource(buforWerteksow, 0,
                        VertexPositionColorNormalTexture.SizeInBytes);
                    // 12 triangles starting at vertex 0 consume all 36 vertices; changing the
                    // vertex list above requires changing this count too.
                    gd.DrawPrimitives(PrimitiveType.TriangleList, 0, 12);
                    pass.End();
                }
                efekt.End();
            }
        }


    }
}
