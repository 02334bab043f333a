/*
 * Builds and draws 3D previews of G-code moves with OpenGL. GCodeLine holds one move from p1 to
 * p2: UpdateVBO turns it into a disc at each end, a flat band joining them, and for a purely
 * vertical move a cylinder wall, then uploads the disc vertices to GPU buffers. Draw renders the
 * move in immediate mode from the CPU-side lists UpdateVBO filled, as a plain segment, a wireframe
 * or filled shapes depending on the render mode. GcodeSegLine groups GCodeLine objects and
 * releases their group's buffers on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using HyrelPrinterControls;
using System.Windows.Forms;

namespace Repetrel
{
    public class GCodeLine
    {
        /// <summary>
        /// Per-move width. When it is 0, UpdateVBO falls back to the diameter argument it is given.
        /// </summary>
        public float Diameter = 0;
    
        /// <summary>
        /// Names of three GL buffers from GenBuffers: disc vertices, per-vertex normals and
        /// indices, in that order. hasBuf says whether they currently exist.
        /// </summary>
        public int[] buf = new int[3];
        public bool hasBuf = false;
        /// <summary>
        /// Count of floats (not vertices) in the last uploaded disc list.
        /// </summary>
        public int NcMovesBuffered = 0;
    
        public Vector3 p1;
        public Vector3 p2;
        public float velocity;
        public float dist;
        public float e;
        public int fline;
        /// <summary>
        /// Only moves with Path set get geometry; the others are drawn as bare segments.
        /// </summary>
        public bool Path = false;
        public short layer;
    
        public char toolNumber;
    
        public int H;
    
        /// <summary>
        /// Disc triangles as flat x,y,z triples, nine floats per triangle. Filled by UpdateVBO and
        /// read back by Draw.
        /// </summary>
        List<float> ptTriangelist = new List<float>();
        /// <summary>
        /// Quads as flat triples, twelve floats per quad: the band between the end discs plus any
        /// cylinder-wall quads.
        /// </summary>
        List<float> ptRectanglelist = new List<float>();

        /// <summary>
        /// Rebuilds this move's geometry. Old buffers are deleted first, so calling it again never
        /// leaves stale GL buffers behind. A method of 0 or a non-Path move stops after the delete,
        /// leaving hasBuf false and the lists as they were.
        /// </summary>
        public void UpdateVBO(int method, float diameter)
        {
            if (hasBuf)
            {
                GL.DeleteBuffers(3, buf);
                hasBuf = false;
            }
            if (method == 0)
                return;
    
            if (!Path)
                return;
            ptTriangelist.Clear();
            ptRectanglelist.Clear();

            List<float> ptTriangelist2 = new List<float>();
            List<float> rectfoo = new List<float>();

            float conv = (float)((Math.PI) / 180);
   
            // Radius is half the width. For example, Diameter 0 with diameter 0.4 gives r = 0.2.
            float r = ((Diameter == 0) ? diameter : Diameter) * 0.5f;
            float ox = 0, oy = 0;
            // Steps around the circle in 10-degree steps. No triangle is emitted at 0 degrees, so
            // each disc gets 36 fan triangles from 10 to 360, each joining the previous rim point,
            // the current rim point and the centre.
            for (int ang = 0; ang <= 360; ang += 10)
            {
                float x2 = (float)(r * Math.Cos(ang * conv));
                float y2 = (float)(r * Math.Sin(ang * conv));
    
                if (ang > 0)
                {
                    ptTriangelist.Add(ox + p1[0]);
                    ptTriangelist.Add(oy + p1[1]);
                    ptTriangelist.Add(p1[2]);
                    ptTriangelist.Add(x2 + p1[0]);
                    ptTriangelist.Add(y2 + p1[1]);
                    ptTriangelist.Add(p1[2]);
                    ptTriangelist.Add(p1[0]);
                    ptTriangelist.Add(p1[1]);
                    ptTriangelist.Add(p1[2]);
    
                    // The end disc is built in a separate list so that all p1 triangles come
                    // before all p2 triangles after the AddRange below.
                    ptTriangelist2.Add(ox + p2[0]);
                    ptTriangelist2.Add(oy + p2[1]);
                    ptTriangelist2.Add(p2[2]);
                    ptTriangelist2.Add(x2 + p2[0]);
                    ptTriangelist2.Add(y2 + p2[1]);
                    ptTriangelist2.Add(p2[2]);
                    ptTriangelist2.Add(p2[0]);
                    ptTriangelist2.Add(p2[1]);
                    ptTriangelist2.Add(p2[2]);
    
                    // A move that changes only Z has a zero-length band. Instead, each rim step
                    // adds one quad running from p1's height to p2's height, which together form a
                    // cylinder wall.
                    if (p1[0] == p2[0] && p1[1] == p2[1])
                        if (p1[2] != p2[2])
                        {
                            rectfoo.Add(ox + p1[0]);
                            rectfoo.Add(oy + p1[1]);
                            rectfoo.Add(p1[2]);
                            rectfoo.Add(x2 + p1[0]);
                            rectfoo.Add(y2 + p1[1]);
                            rectfoo.Add(p1[2]);
                            rectfoo.Add(x2 + p1[0]);
                            rectfoo.Add(y2 + p1[1]);
                            rectfoo.Add(p2[2]);
                            rectfoo.Add(ox + p1[0]);
                            rectfoo.Add(oy + p1[1]);
                            rectfoo.Add(p2[2]);
                        }
                }
                // Keeps the current rim point as the start of the next segment.
                ox = x2;
                oy = y2;
            }
            ptTriangelist.AddRange(ptTriangelist2);
            // With the same X and Y the band is skipped and only the wall quads from rectfoo are
            // used.
            if (p1[0] == p2[0] && p1[1] == p2[1])
            {

            }
            else
            if (p1[0] == p2[0])
            {
                ptRectanglelist.Add(p1[0] - r);
                ptRectanglelist.Add(p1[1]);
                ptRectanglelist.Add(p1[2]);
                ptRectanglelist.Add(p1[0] + r);
                ptRectanglelist.Add(p1[1]);
                ptRectanglelist.Add(p1[2]);
                ptRectanglelist.Add(p2[0] + r);
                ptRectanglelist.Add(p2[1]);
                ptRectanglelist.Add(p2[2]);
                ptRectanglelist.Add(p2[0] - r);
                ptRectanglelist.Add(p2[1]);
                ptRectanglelist.Add(p2[2]);
            }
            else
            {
                Point3D[] tmpory = new Point3D[4];
                // theta is the direction of travel in XY. Each corner is the endpoint offset by
                // (-r·sin, r·cos), which is perpendicular to the travel. For example, p1=(0,0) and
                // p2=(10,10) give theta 45°, so with r=0.2 corner 0 is about (-0.141, 0.141).
                float slope = (p1[1] - p2[1]) / (p1[0] - p2[0]);
                float theta = (float)Math.Atan(slope);
                float cos = (float)Math.Cos(theta);
                float sin = (float)Math.Sin(theta);
                tmpory[0] = new Point3D();
                tmpory[0].X = (p1[0] - p1[0]) * cos - r * sin + p1[0];
                tmpory[0].Y = 0 * sin + r * cos + p1[1];
                tmpory[0].Z = p1[2];

                tmpory[1] = new Point3D();
                // Corner 1 is the opposite side of p1, at offset (r·sin, -r·cos).
                tmpory[1].X = 0 * cos - -(r) * sin + p1[0];
                tmpory[1].Y = 0 * sin + -r * cos + p1[1];
                tmpory[1].Z = p1[2];
                
                tmpory[2] = new Point3D();
                // Corners 2 and 3 repeat the two offsets at p2 in reverse order, so the four
                // corners go around the band's outline.
                tmpory[2].X = 0 * cos - -r * sin + p2[0];
                tmpory[2].Y = 0 * sin + -r * cos + p2[1];
                tmpory[2].Z = p2[2];

                tmpory[3] = new Point3D();
                tmpory[3].X = 0 * cos - r * sin + p2[0];
                tmpory[3].Y = 0 * sin + r * cos + p2[1];
                tmpory[3].Z = p2[2];

                ptRectanglelist.Add(tmpory[0].X);
                ptRectanglelist.Add(tmpory[0].Y);
                ptRectanglelist.Add(tmpory[0].Z);
                ptRectanglelist.Add(tmpory[1].X);
                ptRectanglelist.Add(tmpory[1].Y);
                ptRectanglelist.Add(tmpory[1].Z);
                ptRectanglelist.Add(tmpory[2].X);
                ptRectanglelist.Add(tmpory[2].Y);
                ptRectanglelist.Add(tmpory[2].Z);
                ptRectanglelist.Add(tmpory[3].X);
                ptRectanglelist.Add(tmpory[3].Y);
                ptRectanglelist.Add(tmpory[3].Z);
               
             }
                
            // Wall quads are stored after the band so that Draw can step through every quad by
            // twelve floats.
            if (rectfoo.Count > 0)
                ptRectanglelist.AddRange(rectfoo);

            int i;
            // Vertex count. For two 36-triangle discs that is 216 vertices, or 648 floats.
            int x = ptTriangelist.Count/3;
        
            int[] index = new int[x];
            float[] norms = new float[x*3];
            for (i = 0; i < x; i++)
            {
                // The index buffer is the identity sequence 0..x-1, because every vertex is stored
                // without sharing.
                index[i] = i;
                // Each normal is the vertex position scaled to unit length, measured from the
                // coordinate origin.
                float l = (float)Math.Sqrt(ptTriangelist[i * 3] * ptTriangelist[i * 3] + ptTriangelist[i * 3+1] * ptTriangelist[i * 3+1] + ptTriangelist[i * 3+2] * ptTriangelist[i * 3+2]);
                norms[i * 3] = ptTriangelist[i * 3] / l;
                norms[i * 3 + 1] = ptTriangelist[i * 3+1] / l;
                norms[i * 3 + 2] = ptTriangelist[i * 3+2] / l;

            }
          

            GL.GenBuffers(3, buf);

               GL.BindBuffer(BufferTarget.ArrayBuffer, buf[0]);
          
               GL.BufferData<float>(BufferTarget.ArrayBuffer,  // what type of buffer are we binding this data to, in this case the type is an arrayBuffer
                  (IntPtr)(4 * ptTriangelist.Count), // number of bytes we are sending, a float is 4 bytes
                  ptTriangelist.ToArray(), // the triangle vertex data generated above
                  BufferUsageHint.StaticDraw // This tells the card how it store the data we are sending it. We select StaticDraw
                  ); // Possible values for BufferUsageHint: StaticDraw, DynamicCopy, DynamicDraw, DynamicRead, StreamCopy, StreamDraw, StreamRead, StaticCopy, StaticRead

               GL.BindBuffer(BufferTarget.ArrayBuffer, buf[1]);
               // The normals are uploaded with a DynamicDraw hint, unlike the StaticDraw vertex
               // and index buffers.
               GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(norms.Length * 4), norms, BufferUsageHint.DynamicDraw);

               GL.BindBuffer(BufferTarget.ElementArrayBuffer, buf[2]);
               GL.BufferData<int>(BufferTarget.ElementArrayBuffer, (IntPtr)(index.Length * 4), index, BufferUsageHint.StaticDraw);
      
            hasBuf = true;
            // This is the float count, so 648 for a move with two full discs.
            NcMovesBuffered = ptTriangelist.Count;
          
     
        }


        /// <summary>
        /// Renders from the CPU lists, not from the GL buffers; hasBuf only decides which branch
        /// runs. The bare Vertex3 calls in the lines branch and the no-buffer branch sit outside
        /// any Begin/End here, so they only draw inside a GL.Begin that the caller has already
        /// opened.
        /// </summary>
        public void Draw(GcodeRenderMode RenderMode)
        {
            if (RenderMode == GcodeRenderMode.lines)
            {
                GL.Vertex3(p1);
                GL.Vertex3(p2);
            }
            else
            {
                if (hasBuf)
                {
                    // Modes ordered after wireframe in GcodeRenderMode draw filled disc triangles.
                    // Wireframe itself draws only rim edges.
                    if (RenderMode > GcodeRenderMode.wireframe)
                    {
                        GL.Begin(BeginMode.Triangles);
                        for (int x = 0; x < ptTriangelist.Count; x += 9)
                        {

                            GL.Vertex3(ptTriangelist[x], ptTriangelist[x + 1], ptTriangelist[x + 2]);
                            GL.Vertex3(ptTriangelist[x + 3], ptTriangelist[x + 4], ptTriangelist[x + 5]);
                            GL.Vertex3(ptTriangelist[x + 6], ptTriangelist[x + 7], ptTriangelist[x + 8]);

                        }
   
                        GL.End();
                    }
                    else
                    {
                        GL.Begin(BeginMode.Lines);
                        // Only the first two vertices of each triangle are used; both are rim
                        // points, so the disc shows as its circle outline.
                        for (int x = 0; x < ptTriangelist.Count; x += 9)
                        {
                            GL.Vertex3(ptTriangelist[x], ptTriangelist[x + 1], ptTriangelist[x + 2]);
                            GL.Vertex3(ptTriangelist[x + 3], ptTriangelist[x + 4], ptTriangelist[x + 5]);

                        }
                        GL.End();
    
                    }

                    GL.Begin(BeginMode.Lines);
                    // Each quad is outlined as four edges. Every corner is emitted twice so that
                    // Lines mode pairs them into edges 0-1, 1-2, 2-3 and 3-0.
                    for (int x = 0; x < ptRectanglelist.Count; x += 12)
                    {
                        GL.Vertex3(ptRectanglelist[x], ptRectanglelist[x + 1], ptRectanglelist[x + 2]);
                        GL.Vertex3(ptRectanglelist[x + 3], ptRectanglelist[x + 4], ptRectanglelist[x + 5]);
                        GL.Vertex3(ptRectanglelist[x + 3], ptRectanglelist[x + 4], ptRectanglelist[x + 5]);
                        GL.Vertex3(ptRectanglelist[x + 6], ptRectanglelist[x + 7], ptRectanglelist[x + 8]);
                        GL.Vertex3(ptRectanglelist[x + 6], ptRectanglelist[x + 7], ptRectanglelist[x + 8]);
                        GL.Vertex3(ptRectanglelist[x + 9], ptRectanglelist[x + 10], ptRectanglelist[x + 11]);
                        GL.Vertex3(ptRectanglelist[x + 9], ptRectanglelist[x + 10], ptRectanglelist[x + 11]);
                        GL.Vertex3(ptRectanglelist[x], ptRectanglelist[x + 1], ptRectanglelist[x + 2]);
                    }
                    GL.End();
                    // Filled modes also fill the quads, after the outlines have been drawn.
                    if (RenderMode > GcodeRenderMode.wireframe)
                    {
                        GL.Begin(BeginMode.Quads);
                        for (int x = 0; x < ptRectanglelist.Count; x += 12)
                        {
                            Vector3[] m = new Vector3[4];
                          
                                m[0].X = ptRectanglelist[x];
                                m[0].Y = ptRectanglelist[x + 1];
                                m[0].Z = ptRectanglelist[x + 2];
                                m[1].X = ptRectanglelist[x + 3];
                                m[1].Y = ptRectanglelist[x + 4];
                                m[1].Z =  ptRectanglelist[x + 5];
                                m[2].X = ptRectanglelist[x + 6];
                                m[2].Y = ptRectanglelist[x + 7];
                                m[2].Z = ptRectanglelist[x + 8];
                                m[3].X = ptRectanglelist[x + 9];
                                m[3].Y = ptRectanglelist[x + 10];
                                m[3].Z = ptRectanglelist[x + 11];

                            // The sign of this 2D cross product of (m2-m0) and (m1-m0) gives the
                            // corner order in XY. Reversing the order when it is not negative
                            // makes every quad reach GL with the same winding, whichever side the
                            // corners were generated from.
                            if ((m[2].X - m[0].X) * (m[1].Y - m[0].Y) - (m[2].Y - m[0].Y) * (m[1].X - m[0].X) < 0)
                            {
                                GL.Vertex3(m[0]);
                                GL.Vertex3(m[1]);
                                GL.Vertex3(m[2]);
                                GL.Vertex3(m[3]);
                            }
                            else
                            {
                                GL.Vertex3(m[3]);

                               GL.Vertex3(m[2]);
                                GL.Vertex3(m[1]);
                                GL.Vertex3(m[0]);
                            }
                        }
     
                        GL.End();
                    }
                }
                else
                {
                    GL.Vertex3(p1);
                    GL.Vertex3(p2);
                }
            }
        }
    }

    /// <summary>
    /// Holds a group of GCodeLine objects together with buffer names for the group as a whole.
    /// </summary>
    public class GcodeSegLine
    {
        /// <summary>
        /// Empties the list without calling anything on the lines themselves, so their own buffers
        /// are not released here. The group buffers are deleted with a count of 2.
        /// </summary>
        public void Dispose()
        {
            lineLists.Clear();
            if (hasBuf)
                GL.DeleteBuffers(2, buf);
        }

        public int[] buf = new int[3];
        public bool hasBuf = false;
        /// <summary>
        /// A count of buffered lines for the group, which is not updated in this class.
        /// </summary>
        public int LinesBuffered = 0;

        public List<GCodeLine> lineLists = new List<GCodeLine>();
    }
}
