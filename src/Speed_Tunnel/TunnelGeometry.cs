/*
 * Builds a tube bent around a circle as a vertex and index buffer, and positions it in the world
 * each frame. The constructor lays out rings of vertices around the bend and stitches neighbouring
 * rings into triangles. updateTorus composes the placement matrix and stores the shared
 * transformPart1, which getPosOnTorus reuses to map torus angles to points. getPosOnTorus
 * therefore depends on updateTorus having run first.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Speed_Tunnel
{
    public class TunnelGeometry : VBO
    {
        private Matrix transform;
        private Matrix transformPart1;
        /// <summary>
        /// U and V multiply, and tx and ty offset, the first texture-coordinate set.
        /// </summary>
        private float U = 1f;
        private float V = 1f;
        private float tx = 0.0f;
        private float ty = 0.0f;
        private int slice = 16;
        private int s2 = 16;
        private int inSlice = 16;
        private int iStart = 4;
        private int iStop = 16;
        /// <summary>
        /// Divisor on the angular step between rings. With slice 10 and ti 5, neighbouring rings
        /// are 2π/50 = 7.2° apart.
        /// </summary>
        private int ti = 5;

        public float diameter;
        private float thickness;

        private Vector3 normal1 = new Vector3(), position1 = new Vector3();

        public TunnelGeometry(GraphicsDevice graphicsDevice, float diameter, float thickness, bool isDual)
        {
            slice = 10;
            inSlice = slice;

            // 10 * 5 + 1 + 12 = 63 rings. The 62 gaps of 7.2° cover 446.4°, so the tube runs past
            // a full turn and overlaps its start.
            s2 = slice * 5 + 1 + 12;
            iStop = s2;
            iStart = 0;

            this.diameter = diameter;
            this.thickness = thickness;

            if (slice < 3) slice = 3;

            Vector2 textureCoordinate = Vector2.Zero;
            Vector2 textureCoordinate2 = Vector2.Zero;


            Vector3 firstPosition = new Vector3(), firstNormal = new Vector3();

            for (int j = iStart; j < iStop; j++)
            {
                // Ring angle around the bend. It starts at π + 0.2 and decreases by 7.2° per ring.
                float angle = -((float)j * MathHelper.TwoPi / slice / ti) + (MathHelper.TwoPi / 2) + 0.2f;
            
                // Moves the cross-section out to radius diameter/2, then swings it about Y, so
                // ring centres lie on a circle in the XZ plane.
                transform = Matrix.CreateTranslation(diameter / 2f, 0, 0) * Matrix.CreateRotationY(angle);

                for (int i = 0; i < inSlice; i++)
                {
                    float u = i * MathHelper.TwoPi / (float)inSlice;
                    float dx = (float)Math.Cos(u);
                    float dy = (float)Math.Sin(u);

                    Vector3 normal = new Vector3(dx, dy, 0);
                    // Cross-section point on a circle of radius thickness/2 in the XY plane,
                    // before the ring transform is applied.
                    Vector3 position = normal * thickness / 2;
                    position = Vector3.Transform(position, transform);
                    normal = Vector3.TransformNormal(normal, transform);

                    float xTimes = 0.1f;
                    float yTimes = 0.1f;
                    
                    // u runs from 0 to 0.9 across the ring and v advances 0.1 per ring. The second
                    // set is the same divided by 0.1, so it repeats ten times as often.
                    textureCoordinate = new Vector2(U * (float)i / (float)inSlice + tx, V * (float)j / (float)slice + ty);
                    textureCoordinate2 = new Vector2(U * (float)i / (float)inSlice / xTimes, V * (float)j / (float)slice / yTimes);

                    if (i == 0)
                    {
                        // Keeps the first vertex of the ring for reuse.
                        firstPosition = new Vector3(position.X, position.Y, position.Z);
                        firstNormal = new Vector3(normal.X, normal.Y, normal.Z);
                    }

                    if (isDual) AddVertexDual(position, textureCoordinate, textureCoordinate2);
                    else AddVertex(position, -normal, textureCoordinate);

                    // After the last point, the first position is repeated with u = 1. Each ring
                    // therefore holds inSlice + 1 = 11 vertices, and the texture closes without
                    // wrapping back to u = 0.
                    if (i == (inSlice - 1))
                    {
                        textureCoordinate = new Vector2(U * 1f + tx, V * (float)j / (float)slice + ty);
                        textureCoordinate2 = new Vector2(U * 1f / xTimes, V * (float)j / (float)slice / yTimes);

                        if (isDual) AddVertexDual(firstPosition, textureCoordinate, textureCoordinate2);
                        else AddVertex(firstPosition, -firstNormal, textureCoordinate);
                    }
                }
            }

            int tt = 0;
            int jplus = 0;

            // Joins ring j to ring j + 1 with two triangles per column. The row stride slice + 1 =
            // 11 matches the vertices per ring. With j at most 61 and i at most 8, the modulo
            // wraps never trigger.
            for (int j = iStart; j < iStop-1; j++)
            {
                for (int i = 0; i < inSlice-1; i++)
                {
                    jplus = (j + 1) % (s2);
                    int iplus = (i + 1) % (inSlice + 1);
                    AddIndex(j * (slice + 1) + i);//needs 1 more in slice
                    AddIndex(j * (slice + 1) + iplus);
                    AddIndex(jplus * (slice + 1) + i);

                    AddIndex(j * (slice + 1) + iplus);
                    AddIndex(jplus * (slice + 1) + iplus);
                    AddIndex(jplus * (slice + 1) + i);

                    tt = i;
                    // The loop covers columns 0 to 8; this adds the tenth quad, between column 9
                    // and the duplicate seam vertex 10. The result is 62 * 10 * 2 = 1240
                    // triangles, with the same winding as the quads above.
                    if (i == inSlice - 2)
                    {
                        AddIndex(j * (slice + 1) + tt + 1);
                        AddIndex(j * (slice + 1) + tt + 2);
                        AddIndex(jplus * (slice + 1) + tt + 1);

                        AddIndex(jplus * (slice + 1) + tt + 1);
                        AddIndex(j * (slice + 1) + tt + 2);
                        AddIndex(jplus * (slice + 1) + tt + 2);
                    }
                }
            }

            if (isDual) InitializePrimitiveDual(graphicsDevice);
            else InitializePrimitive(graphicsDevice);
        }

        public Matrix getTP1()
        {
            return transformPart1;
        }

        public void updateTorus(float diameter, float thickness, float rotAngle, Matrix scale, Vector3 playerPos, float playerAngle, float incAng)
        {
            this.diameter = diameter;
            this.thickness = thickness;

            // Row-vector order, applied left to right: scale, turn 90° about Z, lift by
            // diameter/2, then roll by rotAngle degrees about Z.
            transformPart1 = scale * Matrix.CreateRotationZ(MathHelper.ToRadians(90)) * Matrix.CreateTranslation(0, diameter / 2, 0) * Matrix.CreateRotationZ(MathHelper.ToRadians(rotAngle));
          
            //this is the transform thats applied for each torus from torus speed tunnel
            transform = Matrix.CreateRotationY(MathHelper.ToRadians(incAng)) * transformPart1 * Matrix.CreateTranslation(-playerPos.X, -playerPos.Y, -playerPos.Z) * Matrix.CreateRotationZ(MathHelper.ToRadians(playerAngle));
            
            // The spin by incAng about Y slides the geometry along the bend. Subtracting playerPos
            // and rolling by playerAngle then express the torus relative to the player.
            setTransformMatrix(transform);
        }

        /// <summary>
        /// Angles are in radians here, unlike the degrees used by updateTorus. The incAng spin, the
        /// player offset and the π + 0.2 ring offset are not applied. offset1 shrinks the radius:
        /// thickness 10 with offset 2 gives 4, a point inside the tube wall. This reuses and
        /// overwrites the transform field, as updateTorus does.
        /// </summary>
        public Vector3 getPosOnTorus(float outerAngle, float innerAngle, float offset1)
        {
            transform = Matrix.CreateTranslation(diameter / 2f, 0, 0) * Matrix.CreateRotationY(outerAngle) * transformPart1;

            normal1.X = (float)Math.Cos(innerAngle);
            normal1.Y = (float)Math.Sin(innerAngle);
            normal1.Z = 0;

            position1 = normal1 * (thickness - offset1) / 2;
            position1 = Vector3.Transform(position1, transform);

            return position1;
        }
    }
}
