using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Magisterka3D.Tests
{
    /// <summary>
    /// Each test plays the game as Program.Main runs it, its keys on standard input, and reads the
    /// frames that the XNA stand-in writes to standard output. They swap the console, so they stay
    /// in this one class, whose tests run one at a time.
    /// </summary>
    public class GameTests
    {
        const string Screen = "screen: 1 draw with Invert, textureToSampleFrom1 = render target 1, "
            + "textureToSampleFrom2 = render target 2, colorSystem = 1";

        static readonly int[] Units = { -1, 0, 1 };

        static readonly string[] Block =
            (from x in Units from y in Units from z in Units select Cube(x, y, z)).ToArray();

        /// <summary>
        /// The frames, each as its four lines: the frame, render target 1 (the left eye), render
        /// target 2 (the right eye) and the screen.
        /// </summary>
        static List<string[]> Play(string keys)
        {
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter screen = new StringWriter();
            Console.SetIn(new StringReader(keys));
            Console.SetOut(screen);
            try
            {
                using (Game1 game = new Game1())
                {
                    game.Run();
                }
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }
            return screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Chunk(4).ToList();
        }

        static string Cube(int x, int y, int z)
        {
            return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
        }

        /// <summary>
        /// Cubes written as x,y,z, separated by spaces.
        /// </summary>
        static string[] Cubes(string triples)
        {
            return triples.Split(' ')
                .Select(triple => triple.Split(',').Select(n => int.Parse(n, CultureInfo.InvariantCulture)).ToArray())
                .Select(n => Cube(n[0], n[1], n[2])).ToArray();
        }

        /// <summary>
        /// The positions that a render target's line lists, in draw order.
        /// </summary>
        static string[] Positions(string line)
        {
            return Regex.Matches(line.Substring(line.IndexOf(" at ")), @"\([^)]*\)").Select(m => m.Value).ToArray();
        }

        /// <summary>
        /// Where the left eye sees the cube that starts in front of the centre, at (0, 0, 1).
        /// </summary>
        static string FrontCube(string[] frame)
        {
            return Positions(frame[1])[14];
        }

        [Fact]
        public void StartDrawsTheBlockForEachEyeAndBlendsThem()
        {
            string[] frame = Assert.Single(Play("\n"));
            Assert.Equal("frame 1: 800x600 windowed", frame[0]);
            Assert.Equal("render target 1: 27 draws seen from (0.92, 1.00, 4.50) at " + string.Join(" ", Block), frame[1]);
            Assert.Equal("render target 2: 27 draws seen from (1.08, 1.00, 4.50) at " + string.Join(" ", Block), frame[2]);
            Assert.Equal(Screen, frame[3]);
        }

        [Theory]
        [InlineData("Escape")]
        [InlineData("Back")]
        public void EscapeOrThePadsBackExits(string key)
        {
            Assert.Single(Play("\n" + key + "\n\n\n"));
        }

        [Fact]
        public void SpaceTogglesFullScreen()
        {
            List<string[]> frames = Play("Space\n\nSpace\n");
            Assert.Equal(new[] { "frame 1: 800x600 full screen", "frame 2: 800x600 full screen", "frame 3: 800x600 windowed" },
                frames.Select(frame => frame[0]));
            // Held down over two frames, Space toggles once.
            Assert.Equal(new[] { "frame 1: 800x600 full screen", "frame 2: 800x600 full screen" },
                Play("Space\nSpace\n").Select(frame => frame[0]));
        }

        [Theory]
        [InlineData("F1", "-1,0,0 0,-1,0 0,0,-1 0,0,0 0,0,1 0,1,0 1,0,0")]
        [InlineData("F2", "-1,-1,1 -1,0,1 -1,1,1 0,-1,0 0,0,0 0,1,0 1,-1,-1 1,0,-1 1,1,-1")]
        [InlineData("F3", "-1,-1,-1 -1,1,1 0,0,0 1,-1,1 1,1,-1")]
        [InlineData("F4", "-1,-1,-1 -1,-1,1 -1,1,-1 -1,1,1 1,0,0")]
        [InlineData("F5", "0,-1,-1 0,-1,0 0,-1,1 0,0,-1 0,0,1 0,1,-1 0,1,0 0,1,1")]
        [InlineData("F6", "-1,0,0 0,0,0 1,-1,0 1,0,-1 1,0,0 1,0,1 1,1,0")]
        [InlineData("F7", null)]
        public void FunctionKeysShowTheShapes(string key, string cubes)
        {
            // Star, stairs, X, P, O, T and the whole block, each after another shape.
            string[] frame = Play("F5\n" + key + "\n").Last();
            Assert.Equal(cubes == null ? Block : Cubes(cubes), Positions(frame[1]));
        }

        [Fact]
        public void BShowsTheRightEyeROnlyTheLeftAndABoth()
        {
            List<string[]> frames = Play("B\nR\nA\n");
            Assert.Equal("render target 1: 0 draws", frames[0][1]);
            Assert.StartsWith("render target 2: 27 draws", frames[0][2]);
            Assert.StartsWith("render target 1: 27 draws", frames[1][1]);
            Assert.Equal("render target 2: 0 draws", frames[1][2]);
            Assert.StartsWith("render target 1: 27 draws", frames[2][1]);
            Assert.StartsWith("render target 2: 27 draws", frames[2][2]);
        }

        [Theory]
        [InlineData("Up", "(0.00, -0.02, 1.00)")]
        [InlineData("Down", "(0.00, 0.02, 1.00)")]
        [InlineData("Right", "(0.02, 0.00, 1.00)")]
        [InlineData("Left", "(-0.02, 0.00, 1.00)")]
        public void ArrowsTurnTheBlock(string key, string front)
        {
            Assert.Equal(front, FrontCube(Play(key + "\n")[0]));
        }

        [Fact]
        public void TwoTurnsTheBlockByItselfAndOneStopsIt()
        {
            List<string[]> frames = Play("D2\n\nD1\n");
            Assert.Equal(new[] { "(0.02, -0.02, 1.00)", "(0.03, -0.03, 1.00)", "(0.03, -0.03, 1.00)" },
                frames.Select(FrontCube));
        }

        [Fact]
        public void OfShapeKeysHeldTogetherTheLastCheckedWins()
        {
            Assert.Equal(Block, Positions(Play("F7 F1\n")[0][1]));
        }

        [Fact]
        public void DownWinsOverUp()
        {
            Assert.Equal("(0.00, 0.02, 1.00)", FrontCube(Play("Up Down\n")[0]));
        }

        [Fact]
        public void TheTurnAddsUpFromFrameToFrame()
        {
            Assert.Equal("(0.00, -0.04, 1.00)", FrontCube(Play("Up\nUp\n")[1]));
        }
    }
}
