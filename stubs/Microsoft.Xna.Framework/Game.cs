// Stand-in for XNA Framework 3.1: the game loop. Each line of standard input is one frame, its
// words the keys held down during that frame; the device writes each drawn frame to standard output.
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsDeviceManager;
        bool exiting;

        public Game()
        {
            Content = new ContentManager(this);
        }

        public ContentManager Content { get; private set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDeviceManager.GraphicsDevice; }
        }

        /// <summary>
        /// Runs a frame for each line of standard input, at a fixed step of 1/60 s, until Exit or
        /// the end of the input.
        /// </summary>
        public void Run()
        {
            graphicsDeviceManager.CreateDevice();
            Initialize();
            GameTime gameTime = new GameTime(TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Keyboard.Hold(words);
                GamePad.HoldBack(Array.IndexOf(words, "Back") >= 0);
                Update(gameTime);
                if (exiting)
                    break;
                Draw(gameTime);
                GraphicsDevice.Present();
            }
            UnloadContent();
        }

        /// <summary>
        /// Ends the run once the current Update returns; that frame is not drawn.
        /// </summary>
        public void Exit()
        {
            exiting = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Dispose()
        {
        }
    }

    public class GameTime
    {
        internal GameTime(TimeSpan elapsedGameTime)
        {
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.graphicsDeviceManager = this;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }

        internal void CreateDevice()
        {
            GraphicsDevice = new GraphicsDevice(800, 600);
        }

        public void ToggleFullScreen()
        {
            PresentationParameters parameters = GraphicsDevice.PresentationParameters;
            parameters.IsFullScreen = !parameters.IsFullScreen;
        }
    }

    public enum PlayerIndex
    {
        One
    }
}
