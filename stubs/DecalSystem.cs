// Stand-in for the Decal System (Edelweiss.DecalSystem): a plain stand-in, since cutting decal meshes
// would outgrow its callers. The decals mesh keeps its projectors, and DS_Decals shows each new hole
// by printing where it is, keeping them all.
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

namespace Edelweiss.DecalSystem
{
    public class DecalProjector
    {
        public Vector3 Position, Scale;
        public Quaternion Rotation;
        public float CullingAngle, MeshOffset;

        public DecalProjector(Vector3 position, Quaternion rotation, Vector3 scale, float cullingAngle, float meshOffset, int uvIndex, int uv2Index)
        {
            Position = position;
            Rotation = rotation;
            Scale = scale;
            CullingAngle = cullingAngle;
            MeshOffset = meshOffset;
        }
    }

    public class DecalsMesh
    {
        public readonly List<DecalProjector> Projectors = new List<DecalProjector>();

        public DecalsMesh(DS_Decals decals) { }

        public void AddProjector(DecalProjector projector) => Projectors.Add(projector);

        // The stand-in keeps no meshes to cut the holes against.
        public void Add(Mesh mesh, Matrix4x4 worldToMesh, Matrix4x4 meshToWorld) { }

        // The stand-in keeps no vertices to push off the surface.
        public void OffsetActiveProjectorVertices() { }
    }

    public class DecalsMeshCutter
    {
        // The stand-in cuts nothing: each hole stays whole.
        public void CutDecalsPlanes(DecalsMesh mesh) { }
    }
}

public class DS_Decals : MonoBehaviour
{
    public readonly List<Vector3> Holes = new List<Vector3>();

    public Transform CachedTransform => transform;

    public void UpdateDecalsMeshes(Edelweiss.DecalSystem.DecalsMesh mesh)
    {
        for (int i = Holes.Count; i < mesh.Projectors.Count; i++)
        {
            Holes.Add(mesh.Projectors[i].Position);
            Engine.Print("hole at " + mesh.Projectors[i].Position + " (" + name + ")");
        }
    }
}
