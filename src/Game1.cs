/*
 * Renders the same scene twice per frame from two cameras that differ only by 0.16 units in x,
 * each into its own render target, and hands both images to PostProcessing to be combined on
 * screen. Initialize builds the shared effect, the PostProcessing helper, the BigCub scene and
 * both cameras. LoadContent then creates the render targets and loads the texture, so Draw relies
 * on that order. Update turns keyboard state into settings stored in fields, such as which eye
 * images are drawn and the rotation mode, and into calls on BigCub; Draw reads those fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Magisterka3D
{
    /// <summary>
    /// Основной класс игры
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        PostProcessing postProcessing;

        BasicEffect efekt;
        VertexDeclaration vertexDeclaration;

        BigCub bigCube;
        
        Matrix World = Matrix.Identity;
        Matrix View = Matrix.Identity;
        Matrix cameraLeft = Matrix.Identity;
        Matrix cameraRight = Matrix.Identity;
        
        /// <summary>
        /// Passed unchanged to the post-processing effect every frame; nothing in this class
        /// changes it.
        /// </summary>
        float colorSystem = 1.0f;
        
        /// <summary>
        /// show1 and show2 choose whether the left and right eye images contain the scene; a hidden
        /// eye still gets a cleared target.
        /// </summary>
        bool show1 = true;
        bool show2 = true;
        /// <summary>
        /// True: the arrow keys give a per-frame rotation step; false: a time-based rotation is
        /// applied every frame.
        /// </summary>
        bool rot = true;
        /// <summary>
        /// Space state from the previous Update, kept to detect the frame the key goes down.
        /// </summary>
        bool spaceWasDown = false;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
         }

        /// <summary>
        /// Метод выполняет инициализацию
        /// </summary>
        protected override void Initialize()
        {
            
            efekt = new BasicEffect(graphics.GraphicsDevice, null);
            efekt.VertexColorEnabled = true;

            // Width 2 * aspect and height 2 at near distance 1 give a 90 degree vertical field of
            // view, with the far plane at 100; an 800x600 viewport gives a width of about 2.67.
            efekt.Projection = Matrix.CreatePerspective(2 * graphics.GraphicsDevice.Viewport.AspectRatio,
                2, 1, 100);
            //camera position not 0,0,0
            efekt.View = Matrix.CreateLookAt(new Vector3(0, 0, 2.5f), new Vector3(0, 0, 0),
            new Vector3(0, 1, 0));
           
            // Created here, before LoadContent runs, so that LoadContent can call SetProperties on
            // it.
            postProcessing = new PostProcessing(GraphicsDevice);
 
            bigCube = new BigCub(GraphicsDevice,  efekt);
            // Made once here; Draw sets it before each eye.
            vertexDeclaration = new VertexDeclaration(GraphicsDevice,
                      VertexPositionColorNormalTexture.VertexElements);
           
            // The two eyes sit at x = 0.92 and x = 1.08, 0.16 apart, at the same height and
            // distance, and both aim at the origin.
            cameraLeft = Matrix.CreateLookAt(new Vector3(0.92f, 1, 4.5f), new Vector3(0, 0, 0),
            new Vector3(0, 1, 0));

            cameraRight = Matrix.CreateLookAt(new Vector3(1.08f, 1, 4.5f), new Vector3(0, 0, 0),
            new Vector3(0, 1, 0));
            
            base.Initialize();
        }

        /// <summary>
        /// Метод загрузки содержимого
        /// </summary>
        protected override void LoadContent()
        {
            // Creates the two render targets that Draw draws into; without this call Draw would
            // work on null targets.
            postProcessing.SetProperties(Content.Load<Effect>("postProcessingEffect"));

            // One texture for the whole BigCub.
            bigCube.Content(Content.Load<Texture2D>("texturaSzescian"));

            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        /// <summary>
        /// Метод разгрузки содержимого
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Метод обновления состояния игры
        /// </summary>
        /// <param name="gameTime">Momento atual</param>
        protected override void Update(GameTime gameTime)
        {

            // Every key is polled for its held state; full screen toggles only on the frame Space
            // goes down, so holding it does not flip the mode on each frame.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) this.Exit();
            if (Keyboard.GetState().IsKeyDown(Keys.Escape)) this.Exit();
            bool spaceDown = Keyboard.GetState().IsKeyDown(Keys.Space);
            if (spaceDown && !spaceWasDown) graphics.ToggleFullScreen();
            spaceWasDown = spaceDown;

            // Both angles are reset each frame, so the rotation is zero unless an arrow is held.
            // If Up and Down are both held, Down wins, and Left beats Right, because the later
            // check overwrites.
            float rotx = 0f;
            float roty = 0f;

            if (Keyboard.GetState().IsKeyDown(Keys.Up))
            {
                rotx = 0.02f;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.Down))
            {
                rotx = -0.02f;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.Right))
            {
                roty = 0.02f;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.Left))
            {
                roty = -0.02f;
            }

            // 0.02 radians per frame about X for Up/Down, composed with a rotation about Y for
            // Left/Right; with no arrow held both angles are zero and this is the identity.
            Quaternion rotation = Quaternion.CreateFromAxisAngle(new
            Vector3(1, 0, 0), rotx) * Quaternion.CreateFromAxisAngle(new
            Vector3(0, 1, 0), roty);
            
            // F1 to F7 call BigCub on every frame the key is held, not once per press; if several
            // are held, all matching calls run in order from F1 to F7.
            if (Keyboard.GetState().IsKeyDown(Keys.F1))
            {
                bigCube.DrowStar();
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F2))
            {
                bigCube.DrowStairs();
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F3))
            {
                bigCube.DrowX();
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F4))
            {
                bigCube.DrowP();
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F5))
            {
                bigCube.DrowO();
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F6))
            {
                bigCube.DrowT();
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F7))
            {
               
                bigCube.DrowBase();
            }
            // If several of B, R and A are held, the last one checked wins, so A (both eyes) takes
            // precedence.
            if (Keyboard.GetState().IsKeyDown(Keys.B))
            {
                show1 = false;
                show2 = true;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.R))
            {
                show1 = true;
                show2 = false;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.A))
            {
                show1 = true;
                show2 = true;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.D1))
            {
                rot = true;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.D2))
            {
                rot = false;
            }
            Matrix World;
            // In arrow mode the world is the key-driven step; otherwise it is an X then Y rotation
            // by the frame's milliseconds component in seconds, so 16 ms gives 0.016 radians about
            // each axis.
            if (rot == true)
                World = Matrix.CreateFromQuaternion(rotation);
            else
                World = Matrix.CreateRotationX(gameTime.ElapsedGameTime.Milliseconds/1000f) *
                    Matrix.CreateRotationY(gameTime.ElapsedGameTime.Milliseconds / 1000f) ;
           
            // The matrix is passed to BigCub every frame, whichever mode is active.
            bigCube.SetWorld(World);

            base.Update(gameTime);
        }

        /// <summary>
        /// Метод вывода на экран
        /// </summary>
        /// <param name="gameTime">Momento atual</param>
        protected override void Draw(GameTime gameTime)
        {

            #region Wyswietlanie obrazu dla punktu widzienia lewego oka
            
            // Draws the left eye into the first render target instead of the back buffer.
            GraphicsDevice.SetRenderTarget(0, postProcessing.TargetRender1);

            // Clears even when this eye is hidden, so a hidden eye's texture is plain background
            // color.
            GraphicsDevice.Clear(new Color(36, 32, 36, 255));

            // Set again before each eye because PostProcess leaves its own quad declaration on the
            // device from the previous frame.
            GraphicsDevice.VertexDeclaration = vertexDeclaration;

            if (show1)
            {
                bigCube.SetCamera(cameraLeft);
                bigCube.DrowBigCub();
            }

            //Tekstura jest gotowa
            GraphicsDevice.SetRenderTarget(0, null);
            // The target is unset first because its texture can be read only once it is no longer
            // bound.
            postProcessing.TextureLeft = postProcessing.TargetRender1.GetTexture();
            #endregion


            #region Wyswietlanie obrazu dla punktu widzienia prawego oka
            
            // Same steps for the right eye, using cameraRight and the second target.
            GraphicsDevice.SetRenderTarget(0, postProcessing.TargetRender2);
            
            GraphicsDevice.Clear(new Color(36, 32, 36, 255));

            GraphicsDevice.VertexDeclaration = vertexDeclaration;

            if (show2)
            {
                bigCube.SetCamera(cameraRight);
                bigCube.DrowBigCub();
            }

            //Tekstura jest gotowa
            GraphicsDevice.SetRenderTarget(0, null);
            postProcessing.TextureRight = postProcessing.TargetRender2.GetTexture();
            #endregion
            
            //Wyswietlanie sceny z postprocessingiem
            postProcessing.PostProcess(colorSystem);

            base.Draw(gameTime);
        }
    }
}
