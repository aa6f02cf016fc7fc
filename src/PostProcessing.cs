/*
 * Owns two render targets sized to the back buffer and draws a full-screen quad through a loaded
 * effect that samples both of them. The constructor builds the quad and its vertex declaration,
 * and SetProperties must run next to create the targets and store the effect. After each frame's
 * two eye images are set through TextureLeft and TextureRight, PostProcess draws the combined
 * image to whatever render target is current.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Magisterka3D
{
    class PostProcessing
    {
        PresentationParameters pp; 

        VertexPositionTexture[] ppVertices;
        VertexDeclaration ppVertexDeclaration;

        ResolveTexture2D resolveTexture;

        Texture2D textureLeft;
        Texture2D textureRight;
        
        Effect postProcessingEffect;
        
        RenderTarget2D targetRender1;
        RenderTarget2D targetRender2;
        public Texture2D TextureLeft { set { textureLeft = value; } }
        public Texture2D TextureRight { set { textureRight = value; } }
        public RenderTarget2D TargetRender1 { get { return targetRender1; } set { targetRender1 = value; } }
        public RenderTarget2D TargetRender2 { get { return targetRender2; } set { targetRender2 = value; } }
        
        GraphicsDevice gd = null;
        public PostProcessing(GraphicsDevice gd)
        {
            this.gd = gd;
            InitPostProcessingVertices();
            ppVertexDeclaration = new VertexDeclaration(gd, VertexPositionTexture.VertexElements);
         }
        /// <summary>
        /// Quad corners are in clip space from -1 to 1, so the quad covers the viewport; texture v
        /// runs downward, so the top corners get v = 0. The order top-left, top-right, bottom-left,
        /// bottom-right forms two triangles as a strip.
        /// </summary>
        private void InitPostProcessingVertices()
        {
            ppVertices = new VertexPositionTexture[4];
            ppVertices[0] = new VertexPositionTexture(new Vector3(-1, 1, 0), new Vector2(0, 0));
            ppVertices[1] = new VertexPositionTexture(new Vector3(1, 1, 0), new Vector2(1, 0));
            ppVertices[2] = new VertexPositionTexture(new Vector3(-1, -1, 0), new Vector2(0, 1));
            ppVertices[3] = new VertexPositionTexture(new Vector3(1, -1, 0), new Vector2(1, 1));

        }

        public void SetProperties(Effect effect)
        {      
            pp = gd.PresentationParameters;
            // Sizes and format are read once here, so the targets keep these dimensions even if
            // the back buffer changes later.
            targetRender1 = new RenderTarget2D(gd, pp.BackBufferWidth, pp.BackBufferHeight, 1, gd.DisplayMode.Format);
            targetRender2 = new RenderTarget2D(gd, pp.BackBufferWidth, pp.BackBufferHeight, 1, gd.DisplayMode.Format);

            postProcessingEffect = effect;
        }

        public void PostProcess(float colorSystem)
        {
           
            // The technique is looked up by name on each call, and the parameters are set before
            // the first pass begins so the pass uses these values.
            postProcessingEffect.CurrentTechnique = postProcessingEffect.Techniques["Invert"];
          
            postProcessingEffect.Begin();
            postProcessingEffect.Parameters["textureToSampleFrom1"].SetValue(textureLeft);
            postProcessingEffect.Parameters["textureToSampleFrom2"].SetValue(textureRight);
            postProcessingEffect.Parameters["colorSystem"].SetValue(colorSystem);
            foreach (EffectPass pass in postProcessingEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                gd.VertexDeclaration = ppVertexDeclaration;
                // Four strip vertices give two triangles; the declaration is set here, which is
                // why Game1 sets its own again before drawing each eye.
                gd.DrawUserPrimitives(PrimitiveType.TriangleStrip, ppVertices, 0, 2);
                pass.End();
            }
            postProcessingEffect.End();
            
         }
    }
}
