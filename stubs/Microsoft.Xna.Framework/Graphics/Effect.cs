// Stand-in for XNA Framework 3.1: effects. An effect knows the techniques, passes and top-level
// parameters that its .fx source declares; no HLSL is compiled or run. Beginning a pass makes its
// effect the one the device draws with.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Reads the effect's structure out of its source with regular expressions. Comments are
    /// blanked, and each technique block yields its named passes. The nested braces are then
    /// collapsed to semicolons until none remain, and the leftover statements whose simple
    /// declarations have no parentheses become parameters. Clone rebuilds the techniques, passes
    /// and parameters so that the copy's passes point at the copy.
    /// </summary>
    public class Effect
    {
        internal Effect(GraphicsDevice device, string source)
        {
            GraphicsDevice = device;
            string code = Regex.Replace(source, @"//[^\n]*|/\*[\s\S]*?\*/", " ");
            Techniques = new EffectTechniqueCollection();
            foreach (Match technique in Regex.Matches(code, @"\btechnique\s+(\w+)\s*\{((?>[^{}]+|\{(?<d>)|\}(?<-d>))*)\}"))
                Techniques.Add(new EffectTechnique(this, technique.Groups[1].Value,
                    Regex.Matches(technique.Groups[2].Value, @"\bpass\s+(\w+)").Select(pass => pass.Groups[1].Value)));
            CurrentTechnique = Techniques.FirstOrDefault();

            // With every block cut out, what is left is the top level: one statement a declaration.
            string topLevel = code;
            for (string previous = null; previous != topLevel; )
            {
                previous = topLevel;
                topLevel = Regex.Replace(previous, @"\{[^{}]*\}", ";");
            }
            Parameters = new EffectParameterCollection();
            foreach (string statement in topLevel.Split(';'))
            {
                Match declaration = Regex.Match(statement,
                    @"^\s*(?:(?:uniform|extern|shared|const)\s+)*(?!technique\b|struct\b)\w+\s+(\w+)\s*(?:[:=<\[]|$)");
                if (declaration.Success && !statement.Contains('('))
                    Parameters.Add(new EffectParameter(declaration.Groups[1].Value));
            }
        }

        public GraphicsDevice GraphicsDevice { get; private set; }

        public EffectTechnique CurrentTechnique { get; set; }

        public EffectTechniqueCollection Techniques { get; private set; }

        public EffectParameterCollection Parameters { get; private set; }

        /// <summary>
        /// An independent copy with the same settings, parameter values and current technique.
        /// </summary>
        public Effect Clone(GraphicsDevice device)
        {
            Effect copy = (Effect)MemberwiseClone();
            copy.GraphicsDevice = device;
            copy.Techniques = new EffectTechniqueCollection();
            foreach (EffectTechnique technique in Techniques)
                copy.Techniques.Add(new EffectTechnique(copy, technique.Name, technique.Passes.Select(pass => pass.Name)));
            copy.CurrentTechnique = copy.Techniques[CurrentTechnique?.Name];
            copy.Parameters = new EffectParameterCollection();
            copy.Parameters.AddRange(Parameters.Select(parameter => new EffectParameter(parameter.Name) { Value = parameter.Value }));
            return copy;
        }

        /// <summary>
        /// Empty here, whereas XNA's Effect.Begin sets the device up for the current technique;
        /// this stub leaves all device effect to EffectPass.Begin.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectPool
    {
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool)
            : base(device, "technique BasicEffect { pass P0 { } }")
        {
        }

        /// <summary>
        /// Uses System.Numerics.Matrix4x4 where XNA's BasicEffect uses the framework's own Matrix
        /// type.
        /// </summary>
        public Matrix4x4 World { get; set; } = Matrix4x4.Identity;

        public Matrix4x4 View { get; set; } = Matrix4x4.Identity;

        public Matrix4x4 Projection { get; set; } = Matrix4x4.Identity;

        public Texture2D Texture { get; set; }

        public bool TextureEnabled { get; set; }

        public bool VertexColorEnabled { get; set; }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(Effect effect, string name, IEnumerable<string> passNames)
        {
            Name = name;
            Passes = new EffectPassCollection();
            Passes.AddRange(passNames.Select(passName => new EffectPass(effect, passName)));
        }

        public string Name { get; private set; }

        public EffectPassCollection Passes { get; private set; }
    }

    public class EffectPass
    {
        readonly Effect effect;

        internal EffectPass(Effect effect, string name)
        {
            this.effect = effect;
            Name = name;
        }

        public string Name { get; private set; }

        public void Begin()
        {
            effect.GraphicsDevice.DrawingEffect = effect;
        }

        public void End()
        {
        }
    }

    public class EffectParameter
    {
        internal EffectParameter(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The value as the screen shows it; null until one is given.
        /// </summary>
        internal string Value { get; set; }

        public void SetValue(float value)
        {
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        public void SetValue(Texture2D value)
        {
            Value = value.Name;
        }
    }

    public class EffectTechniqueCollection : List<EffectTechnique>
    {
        public EffectTechnique this[string name]
        {
            get { return Find(technique => technique.Name == name); }
        }
    }

    public class EffectPassCollection : List<EffectPass>
    {
    }

    public class EffectParameterCollection : List<EffectParameter>
    {
        public EffectParameter this[string name]
        {
            get { return Find(parameter => parameter.Name == name); }
        }
    }
}
