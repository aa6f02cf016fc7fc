// Stand-in for XNA Framework 3.1: the graphics device and the resources it draws with. Nothing is
// rasterised: the device remembers each draw of the frame (the render target bound, and what the
// drawing effect held at that moment) and, when the game's Draw returns, writes the frame to
// standard output as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        readonly List<RenderTarget2D> boundTargets = new List<RenderTarget2D>();
        readonly List<Effect> screenDraws = new List<Effect>();
        RenderTarget2D renderTarget;
        int frames;
        internal int renderTargetsCreated;

        internal GraphicsDevice(int backBufferWidth, int backBufferHeight)
        {
            PresentationParameters = new PresentationParameters
            {
                BackBufferWidth = backBufferWidth,
                BackBufferHeight = backBufferHeight
            };
            Vertices = new VertexStreamCollection();
        }

        public PresentationParameters PresentationParameters { get; private set; }

        public DisplayMode DisplayMode { get; } = new DisplayMode();

        public Viewport Viewport
        {
            get { return new Viewport(PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight); }
        }

        public VertexDeclaration VertexDeclaration { get; set; }

        public VertexStreamCollection Vertices { get; private set; }

        /// <summary>
        /// The effect whose pass began last.
        /// </summary>
        internal Effect DrawingEffect { get; set; }

        /// <summary>
        /// Binds a render target, or the back buffer for null.
        /// </summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            this.renderTarget = renderTarget;
            if (renderTarget != null && !boundTargets.Contains(renderTarget))
                boundTargets.Add(renderTarget);
        }

        /// <summary>
        /// Wipes what was drawn into the bound target this frame.
        /// </summary>
        public void Clear(Color color)
        {
            // The colour is ignored here, unlike XNA, which fills the bound target with it.
            CurrentDraws.Clear();
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
            // The primitive type, start vertex and count are ignored, so each call records one
            // draw however many primitives it asks for.
            CurrentDraws.Add(DrawingEffect.Clone(this));
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount)
            where T : struct
        {
            CurrentDraws.Add(DrawingEffect.Clone(this));
        }

        List<Effect> CurrentDraws
        {
            get { return renderTarget == null ? screenDraws : renderTarget.Draws; }
        }

        /// <summary>
        /// Writes the frame: a line for each render target in the order first bound, then the back
        /// buffer's.
        /// </summary>
        internal void Present()
        {
            frames++;
            Console.WriteLine("frame {0}: {1}x{2} {3}", frames, PresentationParameters.BackBufferWidth,
                PresentationParameters.BackBufferHeight, PresentationParameters.IsFullScreen ? "full screen" : "windowed");
            foreach (RenderTarget2D target in boundTargets)
            {
                Console.WriteLine(Describe(target.Name, target.Draws));
                target.Draws.Clear();
            }
            Console.WriteLine(Describe("screen", screenDraws));
            boundTargets.Clear();
            screenDraws.Clear();
        }

        /// <summary>
        /// For BasicEffect draws, the camera of the first and the World position of each; for
        /// other effects, the technique and each parameter that has been given a value.
        /// </summary>
        static string Describe(string name, List<Effect> draws)
        {
            StringBuilder line = new StringBuilder(name + ": " + draws.Count + (draws.Count == 1 ? " draw" : " draws"));
            List<BasicEffect> basicDraws = draws.OfType<BasicEffect>().ToList();
            if (basicDraws.Count > 0)
            {
                Matrix4x4.Invert(basicDraws[0].View, out Matrix4x4 camera);
                line.Append(" seen from ").Append(Format(camera.Translation)).Append(" at");
                foreach (BasicEffect draw in basicDraws)
                    line.Append(' ').Append(Format(draw.World.Translation));
            }
            foreach (Effect draw in draws.Where(draw => !(draw is BasicEffect)))
            {
                line.Append(" with ").Append(draw.CurrentTechnique.Name);
                foreach (EffectParameter parameter in draw.Parameters.Where(parameter => parameter.Value != null))
                    line.Append(", ").Append(parameter.Name).Append(" = ").Append(parameter.Value);
            }
            return line.ToString();
        }

        static string Format(Vector3 vector)
        {
            return "(" + Format(vector.X) + ", " + Format(vector.Y) + ", " + Format(vector.Z) + ")";
        }

        static string Format(float number)
        {
            string text = number.ToString("0.00", CultureInfo.InvariantCulture);
            return text == "-0.00" ? "0.00" : text;
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }

        public int BackBufferHeight { get; set; }

        public bool IsFullScreen { get; set; }
    }

    public class DisplayMode
    {
        public SurfaceFormat Format
        {
            // Always Color in this stub, unlike XNA, which reports the format of the adapter's
            // current display mode.
            get { return SurfaceFormat.Color; }
        }
    }

    public struct Viewport
    {
        readonly int width, height;

        internal Viewport(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public float AspectRatio
        {
            get { return (float)width / height; }
        }
    }

    public enum SurfaceFormat
    {
        Color
    }

    public enum PrimitiveType
    {
        TriangleList,
        TriangleStrip
    }

    /// <summary>
    /// Four bytes packed into one value, as the vertex formats expect.
    /// </summary>
    public struct Color
    {
        readonly uint packedValue;

        public Color(byte r, byte g, byte b, byte a)
        {
            packedValue = (uint)(r | g << 8 | b << 16 | a << 24);
        }

        public static Color White
        {
            get { return new Color(255, 255, 255, 255); }
        }
    }

    public class Texture2D
    {
        internal Texture2D(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The asset name, or "render target N" for a render target's texture.
        /// </summary>
        internal string Name { get; private set; }
    }

    public class ResolveTexture2D : Texture2D
    {
        ResolveTexture2D()
            : base(null)
        {
        }
    }

    /// <summary>
    /// Named "render target N", numbered in the order the device's targets are created.
    /// </summary>
    public class RenderTarget2D
    {
        readonly Texture2D texture;

        /// <summary>
        /// Width, height, level count and format are ignored here; XNA creates a surface of that
        /// size and format.
        /// </summary>
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
        {
            texture = new Texture2D("render target " + ++graphicsDevice.renderTargetsCreated);
        }

        internal string Name
        {
            get { return texture.Name; }
        }

        internal List<Effect> Draws { get; } = new List<Effect>();

        public Texture2D GetTexture()
        {
            return texture;
        }
    }

    public enum BufferUsage
    {
        WriteOnly
    }

    public class VertexBuffer
    {
        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
        {
        }

        /// <summary>
        /// The data is dropped in this stub, unlike XNA, which copies it into the buffer.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
        }
    }

    public class VertexStreamCollection
    {
        readonly VertexStream stream = new VertexStream();

        public VertexStream this[int index]
        {
            // Every index gives the same stream here, whereas XNA keeps a separate stream for each
            // index.
            get { return stream; }
        }
    }

    public class VertexStream
    {
        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride)
        {
        }
    }

    public class VertexDeclaration
    {
        /// <summary>
        /// The elements are ignored here; XNA builds the declaration from them.
        /// </summary>
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
        }
    }

    public enum VertexElementFormat
    {
        Vector2,
        Vector3,
        Color
    }

    public enum VertexElementMethod
    {
        Default
    }

    public enum VertexElementUsage
    {
        Position,
        Color,
        Normal,
        TextureCoordinate
    }

    public struct VertexElement
    {
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat,
            VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
        {
        }
    }

    public struct VertexPositionTexture
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default,
                VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Vector2, VertexElementMethod.Default,
                VertexElementUsage.TextureCoordinate, 0)
        };

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            Position = position;
            TextureCoordinate = textureCoordinate;
        }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
        }
    }
}
