/*
 * Builds one collision mesh from a model: for each mesh part it reads just the position element
 * out of the interleaved vertex buffer, moves it by its mesh's absolute bone transform, and
 * appends the part's triangle indices shifted past the vertices already gathered. The result is a
 * flat vertex array and a triangle-list index array, the form Triangle.ModelSphereCollision takes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Engine
{
    public static class VertexHelper
    {
        /// <summary>
        /// Reads the positions (placed by their bones) and the triangle indices of every mesh
        /// part of a model from its buffers, into one vertex and one index array.
        /// </summary>
        public static void GetVerticesAndIndicesFromModel(Model model, out Vector3[] vertices, out int[] indices)
        {
            List<Vector3> allVertices = new List<Vector3>();
            List<int> allIndices = new List<int>();
            // Absolute transforms already include every parent bone, so a nested mesh lands where
            // it is drawn.
            Matrix[] bones = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(bones);

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    // Part indices count from the part's own first vertex; if earlier parts gave
                    // 24 vertices, this part's index 3 becomes 27.
                    int first = allVertices.Count;
                    int stride = part.VertexBuffer.VertexDeclaration.VertexStride;
                    int positionOffset = 0;
                    // Byte offset of the position inside one vertex.
                    foreach (VertexElement element in part.VertexBuffer.VertexDeclaration.GetVertexElements())
                    {
                        if (element.VertexElementUsage == VertexElementUsage.Position)
                        {
                            positionOffset = element.Offset;
                        }
                    }

                    Vector3[] positions = new Vector3[part.NumVertices];
                    // Starts at the part's first vertex plus the position offset and steps by
                    // stride, skipping the other elements; with stride 32 and VertexOffset 10 the
                    // read begins at byte 320.
                    part.VertexBuffer.GetData(part.VertexOffset * stride + positionOffset, positions, 0, part.NumVertices, stride);
                    foreach (Vector3 position in positions)
                    {
                        allVertices.Add(Vector3.Transform(position, bones[mesh.ParentBone.Index]));
                    }

                    // Treats every part as a triangle list: three indices per primitive.
                    int count = part.PrimitiveCount * 3;
                    if (part.IndexBuffer.IndexElementSize == IndexElementSize.SixteenBits)
                    {
                        short[] partIndices = new short[count];
                        // StartIndex counts indices, so the byte offset is twice it for 16-bit
                        // indices and four times it below.
                        part.IndexBuffer.GetData(part.StartIndex * 2, partIndices, 0, count);
                        foreach (short index in partIndices) allIndices.Add(first + index);
                    }
                    else
                    {
                        int[] partIndices = new int[count];
                        part.IndexBuffer.GetData(part.StartIndex * 4, partIndices, 0, count);
                        foreach (int index in partIndices) allIndices.Add(first + index);
                    }
                }
            }

            vertices = allVertices.ToArray();
            indices = allIndices.ToArray();
        }
    }
}
