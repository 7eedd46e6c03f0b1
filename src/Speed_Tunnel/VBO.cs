using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_Tunnel
{
    /// <summary>
    /// A vertex with a position and two texture coordinates, for DualTextureEffect.
    /// </summary>
    public struct VertexPositionDualTexture : IVertexType
    {
        public Vector3 Position;
        public Vector2 TextureCoordinate;
        public Vector2 TextureCoordinate2;

        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(12, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
            new VertexElement(20, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 1));

        public VertexPositionDualTexture(Vector3 position, Vector2 textureCoordinate, Vector2 textureCoordinate2)
        {
            Position = position;
            TextureCoordinate = textureCoordinate;
            TextureCoordinate2 = textureCoordinate2;
        }

        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }
    }

    /// <summary>
    /// A triangle list in a vertex and an index buffer. Vertices and indices are added first, then
    /// InitializePrimitive (one texture, with normals) or InitializePrimitiveDual (two textures)
    /// makes the buffers. Draw and DrawDual draw at the transform last given to
    /// setTransformMatrix; Draw2 draws with an effect exactly as the caller set it.
    /// </summary>
    public class VBO : IDisposable
    {
        private List<VertexPositionNormalTexture> vertices = new List<VertexPositionNormalTexture>();
        private List<VertexPositionDualTexture> verticesDual = new List<VertexPositionDualTexture>();
        private List<short> indices = new List<short>();

        private VertexBuffer vertexBuffer;
        private IndexBuffer indexBuffer;
        private BasicEffect basicEffect;
        private DualTextureEffect dualEffect;
        private Matrix transformMatrix = Matrix.Identity;

        public void AddVertex(Vector3 position, Vector3 normal, Vector2 uv)
        {
            vertices.Add(new VertexPositionNormalTexture(position, normal, uv));
        }

        public void AddVertexDual(Vector3 position, Vector2 uv, Vector2 uv2)
        {
            verticesDual.Add(new VertexPositionDualTexture(position, uv, uv2));
        }

        public void AddIndex(int index)
        {
            indices.Add((short)index);
        }

        public void InitializePrimitive(GraphicsDevice device)
        {
            vertexBuffer = new VertexBuffer(device, VertexPositionNormalTexture.VertexDeclaration, vertices.Count, BufferUsage.WriteOnly);
            vertexBuffer.SetData(vertices.ToArray());
            initializeIndices(device);
            basicEffect = new BasicEffect(device);
        }

        public void InitializePrimitiveDual(GraphicsDevice device)
        {
            vertexBuffer = new VertexBuffer(device, VertexPositionDualTexture.VertexDeclaration, verticesDual.Count, BufferUsage.WriteOnly);
            vertexBuffer.SetData(verticesDual.ToArray());
            initializeIndices(device);
            dualEffect = new DualTextureEffect(device);
        }

        private void initializeIndices(GraphicsDevice device)
        {
            indexBuffer = new IndexBuffer(device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.WriteOnly);
            indexBuffer.SetData(indices.ToArray());
        }

        public void setTransformMatrix(Matrix transform)
        {
            transformMatrix = transform;
        }

        public void Draw2(BasicEffect effect)
        {
            draw(effect);
        }

        /// <summary>
        /// One texture tinted by color, faded by alpha and fogged. incAng is already part of the
        /// transform.
        /// </summary>
        public void Draw(Matrix view, Matrix projection, float alpha, Vector3 color, Texture2D texture, float fogStart, float fogEnd, Vector3 fogColor, float incAng)
        {
            basicEffect.Alpha = MathHelper.Clamp(alpha, 0f, 1f);
            basicEffect.DiffuseColor = color;
            basicEffect.Texture = texture;
            basicEffect.TextureEnabled = true;
            basicEffect.LightingEnabled = false;
            drawPlaced(basicEffect, view, projection, fogStart, fogEnd, fogColor);
        }

        /// <summary>
        /// Two textures, the second modulating the first, faded by alpha and fogged. incAng is
        /// already part of the transform.
        /// </summary>
        public void DrawDual(Matrix view, Matrix projection, float alpha, Texture2D texture, Texture2D texture2, float fogStart, float fogEnd, Vector3 fogColor, float incAng)
        {
            dualEffect.Alpha = MathHelper.Clamp(alpha, 0f, 1f);
            dualEffect.Texture = texture;
            dualEffect.Texture2 = texture2;
            drawPlaced(dualEffect, view, projection, fogStart, fogEnd, fogColor);
        }

        /// <summary>
        /// Draws at the stored transform, seen through view and projection, fogged.
        /// </summary>
        private void drawPlaced<T>(T effect, Matrix view, Matrix projection, float fogStart, float fogEnd, Vector3 fogColor)
            where T : Effect, IEffectMatrices, IEffectFog
        {
            effect.World = transformMatrix;
            effect.View = view;
            effect.Projection = projection;
            effect.FogEnabled = true;
            effect.FogStart = fogStart;
            effect.FogEnd = fogEnd;
            effect.FogColor = fogColor;
            draw(effect);
        }

        private void draw(Effect effect)
        {
            GraphicsDevice device = vertexBuffer.GraphicsDevice;
            // Drawn from either side: the tunnels are seen from inside, the quads turn.
            device.RasterizerState = RasterizerState.CullNone;
            device.SetVertexBuffer(vertexBuffer);
            device.Indices = indexBuffer;
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, indices.Count / 3);
            }
        }

        public void Dispose()
        {
            vertexBuffer?.Dispose();
            indexBuffer?.Dispose();
            basicEffect?.Dispose();
            dualEffect?.Dispose();
        }
    }
}
