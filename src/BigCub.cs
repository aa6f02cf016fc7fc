/*
 * Builds a 3×3×3 block of 27 cubes, one at each integer offset from -1 to 1, and drives them as a
 * unit. Texture, camera and world changes are pushed to every cube's effect. Each shape method
 * hides every cube and then shows a fixed set chosen by list index. The constructor fixes the list
 * order the shapes rely on. CanDrow, Stage and Part are only stored here for callers.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Magisterka3D
{
    class BigCub
    {
        private bool canDrow = true;
        /// <summary>
        /// These are fields used as the constructor's loop counters, so after construction each one
        /// holds 2.
        /// </summary>
        private int x, y, z;
        private int stage = 1;
        private int part = 1;
        private List<Cub> cubes = new List<Cub>();
       public bool CanDrow
        {
            get { return canDrow; }
            set { canDrow = value; }
        }
        public int Stage { get { return stage; } set { stage = value; } }
        public int Part { get { return part; } set { part = value; } }
        /// <summary>
        /// The shape methods assume this list holds the 27 cubes in constructor order. A shorter
        /// replacement makes ElementAt throw ArgumentOutOfRangeException.
        /// </summary>
        internal List<Cub> Cubes { get { return cubes; } set { cubes = value; } }
        public BigCub(GraphicsDevice gd, BasicEffect efekt)
        {
            
            // Loop order fixes list order: a cube at (x, y, z) ends up at index (x+1)*9 + (y+1)*3
            // + (z+1). For example, 13 is the centre (0,0,0), 22 is (1,0,0) and 4 is (-1,0,0). The
            // shape methods below depend on this order.
            for (x = -1; x < 2; x++)
                for (y = -1; y < 2; y++)
                    for (z = -1; z < 2; z++)
                    {
                        
                        Cub cb = new Cub( gd, efekt, 1.0f, 1.0f, 1.0f,Color.White); 
                        // Each cube's world matrix starts as its offset alone. SetWorld later
                        // multiplies onto this.
                        cb.Efekt.World = Matrix.CreateTranslation(x, y, z);
                            cubes.Add(cb);
                    }
        }
        public void Content(Texture2D texture)
        {foreach (Cub cub in cubes){
            
            
                    cub.Content(texture);
                }
        }
        public void DrowBigCub()
        {foreach (Cub cub in cubes)
                    cub.Draw();
        }
        public void SetCamera(Matrix camera)
        {
            foreach (Cub cub in cubes)
                cub.Efekt.View = camera;
           
        }
        public void SetWorld(Matrix world)
        {
            // XNA multiplies row vectors, so each cube is moved to its offset first and then
            // transformed. A rotation therefore pivots the whole block about its centre. Calls
            // accumulate: two calls with a 10° rotation leave the block turned 20°.
            foreach (Cub cub in cubes)
                cub.Efekt.World *= world;

        }
      /// <summary>
      /// Every shape method calls this first so that cubes from an earlier shape do not stay
      /// visible.
      /// </summary>
      private void Reset()
        {
            foreach (Cub cb in cubes)
                cb.CanDrow = false;
        }
        public void DrowBase()
        {
            Reset();
            foreach (Cub cb in cubes)
                cb.CanDrow = true;
        }
        /// <summary>
        /// Shows the centre and its six face neighbours, for example 12 = (0,0,-1) and 10 =
        /// (0,-1,0).
        /// </summary>
        public void DrowStar()
        {
            Reset();
            cubes.ElementAt(22).CanDrow = true;
            cubes.ElementAt(12).CanDrow = true;
            cubes.ElementAt(13).CanDrow = true;
            cubes.ElementAt(14).CanDrow = true;
            cubes.ElementAt(10).CanDrow = true;
            cubes.ElementAt(16).CanDrow = true;
            cubes.ElementAt(04).CanDrow = true;
        }
        /// <summary>
        /// Shows three full columns along y, at (x,z) = (1,-1), (0,0) and (-1,1).
        /// </summary>
        public void DrowStairs()
        {
            Reset();
            cubes.ElementAt(18).CanDrow = true;
            cubes.ElementAt(21).CanDrow = true;
            cubes.ElementAt(24).CanDrow = true;
            cubes.ElementAt(10).CanDrow = true;
            cubes.ElementAt(13).CanDrow = true;
            cubes.ElementAt(16).CanDrow = true;
            cubes.ElementAt(02).CanDrow = true;
            cubes.ElementAt(05).CanDrow = true;
            cubes.ElementAt(08).CanDrow = true;
        }  
        /// <summary>
        /// Shows the centre plus (1,1,-1), (1,-1,1), (-1,-1,-1) and (-1,1,1).
        /// </summary>
        public void DrowX()
        {
            Reset();
            cubes.ElementAt(24).CanDrow = true;
            cubes.ElementAt(20).CanDrow = true;
            cubes.ElementAt(13).CanDrow = true;
            cubes.ElementAt(00).CanDrow = true;
            cubes.ElementAt(08).CanDrow = true;
        }
        public void DrowP()
        {
            Reset();
            cubes.ElementAt(22).CanDrow = true;
            cubes.ElementAt(02).CanDrow = true;
            cubes.ElementAt(06).CanDrow = true;
            cubes.ElementAt(00).CanDrow = true;
            cubes.ElementAt(08).CanDrow = true;
        }
        /// <summary>
        /// Indices 9 to 17 are the x = 0 layer. Leaving out 13 gives a ring of eight around the
        /// centre.
        /// </summary>
        public void DrowO()
        {
            Reset();
            cubes.ElementAt(9).CanDrow = true;
            cubes.ElementAt(12).CanDrow = true;
            cubes.ElementAt(15).CanDrow = true;
            cubes.ElementAt(10).CanDrow = true;
            cubes.ElementAt(16).CanDrow = true;
            cubes.ElementAt(11).CanDrow = true;
            cubes.ElementAt(14).CanDrow = true;
            cubes.ElementAt(17).CanDrow = true;
        }
        /// <summary>
        /// Shows a plus sign in the x = 1 layer, with a stem running through the centre to
        /// (-1,0,0).
        /// </summary>
        public void DrowT()
        {
            Reset();
            cubes.ElementAt(21).CanDrow = true;
            cubes.ElementAt(22).CanDrow = true;
            cubes.ElementAt(23).CanDrow = true;
            cubes.ElementAt(19).CanDrow = true;
            cubes.ElementAt(25).CanDrow = true;
            cubes.ElementAt(13).CanDrow = true;
            cubes.ElementAt(04).CanDrow = true;
        }
    }
}
