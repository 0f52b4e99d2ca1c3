/*
 * Shared types for the HexasphereGrid namespace: a serializable per-tile save record, and enums
 * for rotation limits, rendering style and the path-finding heuristic. It also holds delegates for
 * tile callbacks and two internal path-finding node structs. The heuristic enum starts its
 * explicit values at 1, so its default zero is none of the named members.
 */
using System;
using UnityEngine;

namespace HexasphereGrid {
    [System.Serializable]
    public struct TileSaveData {
        public int tileIndex;
        public Color color;
        public int textureIndex;
        public string tag;
        public int tagInt;
    }

    public enum ROTATION_AXIS_ALLOWED {
        BOTH_AXIS, X_AXIS_ONLY, Y_AXIS_ONLY, STRAIGHT
    }

    public enum STYLE {
        Wireframe, Shaded, ShadedWireframe
    }

    public delegate void TileEvent(int tileIndex);
    public delegate int PathFindingEvent(int tileIndex);
    public delegate Point GetCachedPointDelegate(Point point);

    public enum HeuristicFormula {
        SphericalDistance = 1,
        Euclidean = 2,
        EuclideanNoSQR = 3
    }

    /// <summary>
    /// Compact per-tile path-finding record holding the f and g costs, the predecessor index and a
    /// status byte.
    /// </summary>
    internal struct PFNodeFast {
        public int f, g, prevIndex;
        public byte status;
    }

    internal struct PFClosedNode {
        public int f;
        public int g;
        public int h;
        public int index;
        public int prevIndex;
    }
}
