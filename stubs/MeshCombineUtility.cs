// Stands in for MeshCombineUtility from Unity's standard assets, written from its one caller,
// CombineChildren: it merges mesh instances into one new mesh.
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    // One mesh holding every instance's vertices moved by its matrix, and its submesh's triangles
    // re-indexed to where those vertices now stand.
    public static Mesh Combine(MeshInstance[] combines)
    {
        System.Collections.Generic.List<Vector3> vertices = new System.Collections.Generic.List<Vector3>();
        System.Collections.Generic.List<int> triangles = new System.Collections.Generic.List<int>();
        foreach (MeshInstance combine in combines)
        {
            foreach (int index in combine.mesh.GetTriangles(combine.subMeshIndex))
                triangles.Add(vertices.Count + index);
            foreach (Vector3 vertex in combine.mesh.vertices)
                vertices.Add(combine.transform.MultiplyPoint(vertex));
        }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.SetTriangles(triangles.ToArray(), 0);
        return mesh;
    }
}
