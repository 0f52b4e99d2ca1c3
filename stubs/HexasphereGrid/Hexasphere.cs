// Replacement of the Hexasphere Grid asset: a stand-in written for this project, not the asset's
// code. It builds the tile grid (the dual of a subdivided icosahedron: twelve pentagons and the
// rest hexagons) and keeps per-tile colour and extrusion; it draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace HexasphereGrid {

    /// <summary>A grid point (a corner shared by tiles), on the unit sphere.</summary>
    public class Point {
        public Vector3 position;

        public Point(Vector3 position) {
            this.position = position;
        }
    }

    /// <summary>One cell of the grid. Positions are local, on a sphere of radius 0.5.</summary>
    public class Tile {
        public int index;
        public Ingredient Ingredient;
        public Vector3 center;
        public Vector3[] vertices;
        public Color color = Color.white;
        public float extrudeAmount;
    }

    public class Hexasphere : MonoBehaviour {
        const float Radius = 0.5f;

        /// <summary>Icosahedron subdivision: 10 * n * n + 2 tiles (5 gives 252).</summary>
        const int NumDivisions = 5;
        public bool extruded;
        public bool transparent;
        public float transparencyTiles = 1f;
        /// <summary>Local height added per unit of a tile's extrude amount (0..1).</summary>
        const float ExtrudeMultiplier = 0.05f;

        [System.NonSerialized] Tile[] _tiles;

        public Tile[] tiles {
            get {
                if (_tiles == null) {
                    Build();
                }
                return _tiles;
            }
        }

        void Awake() {
            if (_tiles == null) {
                Build();
            }
        }

        /// <summary>The Hexasphere on the active object of that name, or null.</summary>
        public static Hexasphere GetInstance(string name) {
            GameObject go = GameObject.Find(name);
            return go != null ? go.GetComponent<Hexasphere>() : null;
        }

        public Vector3 GetTileCenter(int tileIndex) {
            return GetTileCenter(tileIndex, true, true);
        }

        public Vector3 GetTileCenter(int tileIndex, bool worldSpace, bool includeExtrusion) {
            Tile tile = tiles[tileIndex];
            return ToSpace(tile, tile.center, worldSpace, includeExtrusion);
        }

        public Vector3 GetTileVertexPosition(int tileIndex, int vertexIndex, bool worldSpace, bool includeExtrusion) {
            Tile tile = tiles[tileIndex];
            return ToSpace(tile, tile.vertices[vertexIndex], worldSpace, includeExtrusion);
        }

        public Color GetTileColor(int tileIndex) {
            return GetTileColor(tileIndex, false);
        }

        /// <summary>The tile's colour (ignoreTemporaryColor has no effect: no temporary colour is kept).</summary>
        public Color GetTileColor(int tileIndex, bool ignoreTemporaryColor) {
            return tiles[tileIndex].color;
        }

        public void SetTileColor(int tileIndex, Color color) {
            SetTileColor(tileIndex, color, false);
        }

        /// <summary>Sets the tile's colour (temporary has no effect: every caller passes false).</summary>
        public void SetTileColor(int tileIndex, Color color, bool temporary) {
            tiles[tileIndex].color = color;
        }

        /// <summary>Extrusion height of a tile, kept as given (used when extruded is set): solids take their reagent's range, liquid tiles 2.</summary>
        public void SetTileExtrudeAmount(int tileIndex, float extrudeAmount) {
            tiles[tileIndex].extrudeAmount = extrudeAmount;
        }

        /// <summary>
        /// Parents the object to this sphere and puts it on the tile centre, its forward axis along
        /// the tile's outward normal, turned by rotation degrees about that axis and raised by
        /// surfaceOffset (in the same units as extrude amounts). fitToTile scales it to the tile width.
        /// </summary>
        public void ParentAndAlignToTile(GameObject obj, int tileIndex, float rotation, bool fitToTile, bool includeExtrusion, float surfaceOffset) {
            Tile tile = tiles[tileIndex];
            Vector3 normal = tile.center.normalized;
            Transform t = obj.transform;
            t.SetParent(transform, false);
            t.localPosition = ToSpace(tile, tile.center, false, includeExtrusion) + normal * (surfaceOffset * ExtrudeMultiplier);
            t.localRotation = Quaternion.LookRotation(normal) * Quaternion.AngleAxis(rotation, Vector3.forward);
            if (fitToTile) {
                float width = Vector3.Distance(tile.vertices[0], tile.vertices[tile.vertices.Length / 2]);
                t.localScale = new Vector3(width, width, width);
            }
        }

        Vector3 ToSpace(Tile tile, Vector3 local, bool worldSpace, bool includeExtrusion) {
            if (includeExtrusion && extruded) {
                local *= 1f + tile.extrudeAmount * ExtrudeMultiplier / Radius;
            }
            return worldSpace ? transform.TransformPoint(local) : local;
        }

        /// <summary>
        /// Subdivides each icosahedron face into n*n triangles and projects the points onto the
        /// sphere. Each point becomes a tile whose corners are the centres of the triangles round it.
        /// </summary>
        void Build() {
            const int n = NumDivisions;
            float p = (1f + Mathf.Sqrt(5f)) / 2f;
            Vector3[] ico = {
                new Vector3(-1, p, 0), new Vector3(1, p, 0), new Vector3(-1, -p, 0), new Vector3(1, -p, 0),
                new Vector3(0, -1, p), new Vector3(0, 1, p), new Vector3(0, -1, -p), new Vector3(0, 1, -p),
                new Vector3(p, 0, -1), new Vector3(p, 0, 1), new Vector3(-p, 0, -1), new Vector3(-p, 0, 1)
            };
            int[] faces = {
                0, 11, 5, 0, 5, 1, 0, 1, 7, 0, 7, 10, 0, 10, 11, 1, 5, 9, 5, 11, 4, 11, 10, 2, 10, 7, 6, 7, 1, 8,
                3, 9, 4, 3, 4, 2, 3, 2, 6, 3, 6, 8, 3, 8, 9, 4, 9, 5, 2, 4, 11, 6, 2, 10, 8, 6, 7, 9, 8, 1
            };

            var points = new List<Point>();
            var lookup = new Dictionary<(int, int, int), int>();
            int PointIndex(Vector3 v) {
                v = v.normalized;
                var key = (Mathf.RoundToInt(v.x * 10000f), Mathf.RoundToInt(v.y * 10000f), Mathf.RoundToInt(v.z * 10000f));
                if (!lookup.TryGetValue(key, out int i)) {
                    i = points.Count;
                    lookup[key] = i;
                    points.Add(new Point(v));
                }
                return i;
            }
            // The twelve corners first, so tiles 0..11 are the pentagons.
            foreach (Vector3 v in ico) {
                PointIndex(v);
            }

            var corners = new List<List<Vector3>>();
            void AddTriangle(int a, int b, int c) {
                Vector3 centre = (points[a].position + points[b].position + points[c].position).normalized * Radius;
                foreach (int i in new[] { a, b, c }) {
                    while (corners.Count <= i) {
                        corners.Add(new List<Vector3>());
                    }
                    corners[i].Add(centre);
                }
            }
            for (int f = 0; f < faces.Length; f += 3) {
                Vector3 a = ico[faces[f]], b = ico[faces[f + 1]], c = ico[faces[f + 2]];
                int[,] grid = new int[n + 1, n + 1];
                for (int i = 0; i <= n; i++) {
                    for (int j = 0; i + j <= n; j++) {
                        grid[i, j] = PointIndex(a + (b - a) * ((float)i / n) + (c - a) * ((float)j / n));
                    }
                }
                for (int i = 0; i < n; i++) {
                    for (int j = 0; i + j < n; j++) {
                        AddTriangle(grid[i, j], grid[i + 1, j], grid[i, j + 1]);
                        if (i + j + 1 < n) {
                            AddTriangle(grid[i + 1, j], grid[i + 1, j + 1], grid[i, j + 1]);
                        }
                    }
                }
            }

            _tiles = new Tile[points.Count];
            for (int i = 0; i < points.Count; i++) {
                Vector3 normal = points[i].position;
                // Order the corners by angle round the tile normal.
                Vector3 u = Vector3.Cross(normal, Mathf.Abs(normal.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
                Vector3 w = Vector3.Cross(normal, u);
                List<Vector3> list = corners[i];
                list.Sort((x, y) => Mathf.Atan2(Vector3.Dot(x, w), Vector3.Dot(x, u)).CompareTo(Mathf.Atan2(Vector3.Dot(y, w), Vector3.Dot(y, u))));
                _tiles[i] = new Tile { index = i, center = normal * Radius, vertices = list.ToArray() };
            }
        }
    }
}
