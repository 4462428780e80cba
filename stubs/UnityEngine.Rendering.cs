// Stand-in for Unity's rendering (UnityEngine): mesh data, renderers that draw nothing, and a
// camera whose view decides which renderers are visible (OnBecameVisible/OnBecameInvisible).
using System;

namespace UnityEngine
{
    public class Material : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public int subMeshCount => 1;
        /// <summary>
        /// Ignores submesh, and the count is fixed at 1, whereas Unity keeps a separate index list
        /// for each submesh.
        /// </summary>
        public int[] GetTriangles(int submesh) => triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = new Material[0];
        public Material material { get => materials.Length > 0 ? materials[0] : null; set => materials = new[] { value }; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, aspect = 16f / 9f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in Engine.Live<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        internal bool Sees(Vector3 point)
        {
            var p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            float half = p.z * MathF.Tan(fieldOfView * MathF.PI / 360f);
            return p.z > nearClipPlane && p.z < farClipPlane && MathF.Abs(p.y) <= half && MathF.Abs(p.x) <= half * aspect;
        }
    }
}
