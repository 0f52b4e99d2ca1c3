/*
 * Builds and animates a lumpy, colour-shifting sun as a UV sphere with 306 vertices: a north pole,
 * 16 rings of 19 vertices and a south pole. Each vertex sits at a radius between MinSize and
 * MaxSize, set by its own blend value. Awake adds the mesh components, Start seeds the per-vertex
 * blends and builds the mesh, and Update, about ten times a second, bounces every size and colour
 * blend between 0 and 1 and rebuilds the mesh with new vertex colours. The lists filled in Start
 * must match the hori and vert constants repeated in Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class SunCreator : MonoBehaviour
{
    public int TotalTops;
    public Color MainColour;
    public Color EndColour;
    public Material Material;

    private Mesh mesh;

    private float angle;

    private float timeCount;

    private Color[] Colors;
    /// <summary>
    /// Per-vertex colour blend between MainColour and EndColour and whether it is rising, indexed
    /// like the mesh vertices.
    /// </summary>
    private bool[] ColorLerpGrowing;
    private float[] ColorLerp;

    private List<Vector3> CurrentVertices = new List<Vector3>();

    /// <summary>
    /// Per-vertex size blend between MinSize and MaxSize and its direction, parallel to
    /// CurrentVertices.
    /// </summary>
    private List<bool> VerticesLerpGrowing = new List<bool>();
    private List<float> VerticesLerp = new List<float>();

    public float MaxSize;

    public float MinSize;

    private void Awake()
    {
        // The mesh comes from the MeshFilter added here and is cleared; Start and Update fill it.
        MeshFilter mf = gameObject.AddComponent<MeshFilter>();
        mesh = mf.mesh;
        mesh.Clear();

        gameObject.AddComponent<MeshRenderer>();
        gameObject.GetComponent<MeshRenderer>().material = Material;
    }

    private void Start()
    {
        // hori counts segments around each ring and vert counts rings. Each ring gets hori + 1
        // vertices, the extra one closing the seam.
        int hori = 18;
        int vert = 16;
        // Each vertex starts at a random blend and direction, so neighbouring vertices pulse out
        // of step.
        VerticesLerp.Add(Random.value);
        VerticesLerpGrowing.Add(Random.value > .5f);
        CurrentVertices.Add(Vector3.up);
        for (int i = 0; i < vert; i++)
        {
            for (int j = 0; j <= hori; j++)
            {
                VerticesLerp.Add(Random.value);
                VerticesLerpGrowing.Add(Random.value > .5f);
                CurrentVertices.Add(Vector3.up);
            }
        }
        VerticesLerp.Add(Random.value);
        VerticesLerpGrowing.Add(Random.value > .5f);
        CurrentVertices.Add(Vector3.up);

        CurrentVertices[0] = Vector3.up * Mathf.Lerp(MinSize, MaxSize, VerticesLerp[0]);
        for (int i = 0; i < vert; i++)
        {
            // Ring i sits at polar angle PI*(i+1)/17, so the rings run from about 10.6 to 169.4
            // degrees and never reach the poles.
            float _verticalAngle = Mathf.PI * (i + 1) / (vert + 1);
            float rimRadius = Mathf.Sin(_verticalAngle);
            float y = Mathf.Cos(_verticalAngle);

            for (int j = 0; j <= hori; j++)
            {
                // The last vertex of each ring, j = 18, reuses angle 0. It points the same way as
                // j = 0 but gets u = 1.
                float _horizontalAngle = 2 * Mathf.PI * (j == hori ? 0 : j) / hori;
                float x = Mathf.Sin(_horizontalAngle);
                float z = Mathf.Cos(_horizontalAngle);
                // Index j + i*19 + 1 skips the north pole at 0, so ring 1, j 2 is vertex 22. At j
                // = 0 the direction is (rimRadius, y, 0), on the +X side.
                CurrentVertices[j + i * (hori + 1) + 1] = new Vector3(z * rimRadius, y, x * rimRadius) * Mathf.Lerp(MinSize, MaxSize, VerticesLerp[j + i * (hori + 1) + 1]);
            }
        }
        // The south pole is vertex 305 and scales by VerticesLerp[0], the same value as the north
        // pole.
        CurrentVertices[CurrentVertices.Count - 1] = -Vector3.up * Mathf.Lerp(MinSize, MaxSize, VerticesLerp[0]);

        Vector3[] normales = new Vector3[CurrentVertices.Count];
        for (int n = 0; n < CurrentVertices.Count; n++)
        {
            // Normals point straight out from the centre along each vertex and ignore the bumps
            // made by the random radii.
            normales[n] = CurrentVertices[n].normalized;
        }

        Vector2[] uvs = new Vector2[CurrentVertices.Count];
        uvs[0] = Vector2.up;
        uvs[uvs.Length - 1] = Vector2.zero;
        for (int i = 0; i < vert; i++)
        {
            for (int j = 0; j <= hori; j++)
            {
                // V runs from 1 at the north pole to 0 at the south pole; ring i gets v = 1 -
                // (i+1)/17 and u = j/18.
                uvs[j + i * (hori + 1) + 1] = new Vector2((float)j / hori, 1f - (float)(i + 1) / (vert + 1));
            }
        }

        int nbFace = CurrentVertices.Count;
        // 306 vertices give 612 triangle slots and 1836 indices.
        int nbTriangles = nbFace * 2;
        int nbIndexes = nbTriangles * 3;
        int[] triangles = new int[nbIndexes];

        // Top Cap
        int index = 0;
        for (int j = 0; j < hori; j++)
        {
            // Each top-cap triangle joins the north pole to two neighbouring vertices of the first
            // ring, indices 1 to 19.
            triangles[index++] = j + 2;
            triangles[index++] = j + 1;
            triangles[index++] = 0;
        }

        // middle
        for (int i = 0; i < vert - 1; i++)
        {
            for (int j = 0; j < hori; j++)
            {
                // current is on ring i and next is the vertex 19 further on, on ring i+1. Each
                // quad between them becomes two triangles.
                int current = j + i * (hori + 1) + 1;
                int next = current + hori + 1;

                triangles[index++] = current;
                triangles[index++] = current + 1;
                triangles[index++] = next + 1;

                triangles[index++] = current;
                triangles[index++] = next + 1;
                triangles[index++] = next;
            }
        }

        // bottom cap
        for (int j = 0; j < hori; j++)
        {
            // The bottom cap walks the last ring backwards: for j = 0 it joins vertex 305 with 303
            // and 304.
            triangles[index++] = CurrentVertices.Count - 1;
            triangles[index++] = CurrentVertices.Count - (j + 2) - 1;
            triangles[index++] = CurrentVertices.Count - (j + 1) - 1;
        }

        mesh.vertices = CurrentVertices.ToArray();
        mesh.normals = normales;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();

        Colors = new Color[mesh.vertices.Length];
        ColorLerp = new float[mesh.vertices.Length];
        ColorLerpGrowing = new bool[mesh.vertices.Length];

        for (int i = 0; i < mesh.vertices.Length; i++)
        {
            ColorLerp[i] = Random.value;
            Colors[i] = Color.Lerp(MainColour, EndColour, ColorLerp[i]);
            ColorLerpGrowing[i] = Random.value > .5f;
        }
    }

    void Update()
    {
        timeCount += Time.deltaTime;
        // The mesh is rebuilt only once more than 0.1 s has built up, and then the counter
        // restarts from zero.
        if(timeCount > .1f)
        {
            timeCount = 0;
            Color[] HoldColour = new Color[mesh.vertices.Length];

            for (int i = 0; i < mesh.vertices.Length; i++)
            {
                if (VerticesLerpGrowing[i])
                {
                    // The step uses this frame's deltaTime, not the 0.1 s gathered, times a random
                    // factor from 1 to 3, so at 0.016 s a step is 0.016 to 0.048. Reaching either
                    // end clamps the value and reverses its direction.
                    VerticesLerp[i] += Time.deltaTime * ((Random.value * 2) + 1);
                    if (VerticesLerp[i] >= 1)
                    {
                        VerticesLerp[i] = 1;
                        VerticesLerpGrowing[i] = false;
                    }
                }
                else
                {
                    VerticesLerp[i] -= Time.deltaTime * ((Random.value * 2) + 1);
                    if (VerticesLerp[i] <= 0)
                    {
                        VerticesLerp[i] = 0;
                        VerticesLerpGrowing[i] = true;
                    }
                }

                if (ColorLerpGrowing[i])
                {
                    ColorLerp[i] += Time.deltaTime * ((Random.value * 2) + 1);
                    if (ColorLerp[i] >= 1)
                    {
                        ColorLerp[i] = 1;
                        ColorLerpGrowing[i] = false;
                    }
                }
                else
                {
                    ColorLerp[i] -= Time.deltaTime * ((Random.value * 2) + 1);
                    if (ColorLerp[i] <= 0)
                    {
                        ColorLerp[i] = 0;
                        ColorLerpGrowing[i] = true;
                    }
                }

                HoldColour[i] = Color.Lerp(MainColour, EndColour, ColorLerp[i]);
            }

            // Repeats Start's layout with the updated size blends. These constants must match
            // Start's, because the lists were sized there.
            int hori = 18;
            int vert = 16;
            CurrentVertices[0] = Vector3.up * Mathf.Lerp(MinSize, MaxSize, VerticesLerp[0]);
            for (int i = 0; i < vert; i++)
            {
                float _verticalAngle = Mathf.PI * (i + 1) / (vert + 1);
                float rimRadius = Mathf.Sin(_verticalAngle);
                float y = Mathf.Cos(_verticalAngle);

                for (int j = 0; j <= hori; j++)
                {
                    float _horizontalAngle = 2 * Mathf.PI * (j == hori ? 0 : j) / hori;
                    float x = Mathf.Sin(_horizontalAngle);
                    float z = Mathf.Cos(_horizontalAngle);
                    CurrentVertices[j + i * (hori + 1) + 1] = new Vector3(z * rimRadius, y, x * rimRadius) * Mathf.Lerp(MinSize, MaxSize, VerticesLerp[j + i * (hori + 1) + 1]);
                }
            }
            CurrentVertices[CurrentVertices.Count - 1] = -Vector3.up * Mathf.Lerp(MinSize, MaxSize, VerticesLerp[0]);

            Vector3[] normales = new Vector3[CurrentVertices.Count];
            for (int n = 0; n < CurrentVertices.Count; n++)
            {
                normales[n] = CurrentVertices[n].normalized;
            }

            Vector2[] uvs = new Vector2[CurrentVertices.Count];
            uvs[0] = Vector2.up;
            uvs[uvs.Length - 1] = Vector2.zero;
            for (int i = 0; i < vert; i++)
            {
                for (int j = 0; j <= hori; j++)
                {
                    uvs[j + i * (hori + 1) + 1] = new Vector2((float)j / hori, 1f - (float)(i + 1) / (vert + 1));
                }
            }

            int nbFace = CurrentVertices.Count;
            int nbTriangles = nbFace * 2;
            int nbIndexes = nbTriangles * 3;
            int[] triangles = new int[nbIndexes];

            // Top Cap
            int index = 0;
            for (int j = 0; j < hori; j++)
            {
                triangles[index++] = j + 2;
                triangles[index++] = j + 1;
                triangles[index++] = 0;
            }

            // middle
            for (int i = 0; i < vert - 1; i++)
            {
                for (int j = 0; j < hori; j++)
                {
                    int current = j + i * (hori + 1) + 1;
                    int next = current + hori + 1;

                    triangles[index++] = current;
                    triangles[index++] = current + 1;
                    triangles[index++] = next + 1;

                    triangles[index++] = current;
                    triangles[index++] = next + 1;
                    triangles[index++] = next;
                }
            }

            // bottom cap
            for (int j = 0; j < hori; j++)
            {
                triangles[index++] = CurrentVertices.Count - 1;
                triangles[index++] = CurrentVertices.Count - (j + 2) - 1;
                triangles[index++] = CurrentVertices.Count - (j + 1) - 1;
            }

            mesh.vertices = CurrentVertices.ToArray();
            mesh.normals = normales;
            mesh.uv = uvs;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();

            // Colours are assigned after the vertices so that both arrays hold the mesh's 306
            // vertices.
            mesh.colors = HoldColour;
        }
    }

 
}
