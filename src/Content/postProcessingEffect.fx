// Blends the two eye images into one stereoscopic image.
texture textureToSampleFrom1;
texture textureToSampleFrom2;
float colorSystem;

sampler leftSampler = sampler_state { Texture = <textureToSampleFrom1>; };
sampler rightSampler = sampler_state { Texture = <textureToSampleFrom2>; };

// The quad's corners are already in clip space.
void PassThrough(inout float4 position : POSITION0, inout float2 textureCoordinate : TEXCOORD0)
{
}

float4 InvertPixelShader(float2 textureCoordinate : TEXCOORD0) : COLOR0
{
    float4 left = tex2D(leftSampler, textureCoordinate);
    float4 right = tex2D(rightSampler, textureCoordinate);
    float4 color = 0;
    // Colour system 1 is red-cyan: red from the left eye, green and blue from the right.
    if (colorSystem == 1)
        color = float4(left.r, right.g, right.b, 1);
    return color;
}

technique Invert
{
    pass Pass1
    {
        VertexShader = compile vs_2_0 PassThrough();
        PixelShader = compile ps_2_0 InvertPixelShader();
    }
}
