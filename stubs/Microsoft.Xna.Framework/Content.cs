// Stand-in for XNA Framework 3.1: the content manager. It loads an effect from its .fx source and a
// texture from its .png file, both under RootDirectory in the program's own folder.
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Game game;

        internal ContentManager(Game game)
        {
            this.game = game;
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            bool effect = typeof(T) == typeof(Effect);
            string file = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName + (effect ? ".fx" : ".png"));
            if (!File.Exists(file))
                throw new FileNotFoundException("No such asset: " + assetName, file);
            if (effect)
                return (T)(object)new Effect(game.GraphicsDevice, File.ReadAllText(file));
            return (T)(object)new Texture2D(assetName);
        }
    }
}
