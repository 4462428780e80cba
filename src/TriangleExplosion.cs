/*
 * Breaks the object's mesh into separate one-triangle objects that fly apart under a random
 * explosion force, then hides the original and destroys it. Each fragment gets its own mesh,
 * renderer, box collider and rigidbody, and is destroyed after 5 to 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class TriangleExplosion : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        StartCoroutine(SplitMesh(true));

    }



    public IEnumerator SplitMesh(bool destroy)
    {
        if (GetComponent<MeshFilter>() == null || GetComponent<SkinnedMeshRenderer>() == null)
        {
            yield return null;

        }
        // The collider is disabled so the fragments, which spawn at the same spot, do not push
        // against the source object.
        if (GetComponent<Collider>())
        {
            GetComponent<Collider>().enabled = false;
        }

        Mesh M = new Mesh();
        if (GetComponent<MeshFilter>())
        {
            M = GetComponent<MeshFilter>().mesh;
        }
        else if (GetComponent<SkinnedMeshRenderer>())
        {
            M = GetComponent<SkinnedMeshRenderer>().sharedMesh;

        }
        Material[] materials = new Material[0];
        if (GetComponent<MeshRenderer>())
        {
            materials = GetComponent<MeshRenderer>().materials;
        }
        else if (GetComponent<SkinnedMeshRenderer>())
        {
            materials = GetComponent<SkinnedMeshRenderer>().materials;
        }

        // Normals and UVs are indexed per vertex and materials per submesh, so the mesh needs
        // normals and UVs for every vertex and the renderer needs one material per submesh.
        Vector3[] verts = M.vertices;
        Vector3[] normals = M.normals;
        Vector2[] uvs = M.uv;
        for (int submesh = 0; submesh < M.subMeshCount; submesh++)
        {
            int[] indices = M.GetTriangles(submesh);
            // Only indices below one thirtieth of the list are visited. For 900 indices (300
            // triangles) the limit is 30, so i runs 0, 3, ..., 27 and 10 fragments are made.
            for (int i = 0; i < indices.Length / 30; i += 3)
            {
                Vector3[] newVerts = new Vector3[3];
                Vector3[] newNormals = new Vector3[3];
                Vector2[] newUvs = new Vector2[3];
                for (int n = 0; n < 3; n++)
                {
                    int index = indices[i + n];
                    newVerts[n] = verts[index];
                    newUvs[n] = uvs[index];
                    newNormals[n] = normals[index];
                }

                Mesh mesh = new Mesh();
                mesh.vertices = newVerts;
                mesh.normals = newNormals;
                mesh.uv = newUvs;

                // Listing the triangle in both windings makes the fragment visible from both
                // sides.
                mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

                GameObject GO = new GameObject("Triangle " + (i / 3));
                GO.transform.position = transform.position;
                GO.transform.rotation = transform.rotation;
                GO.AddComponent<MeshRenderer>().material = materials[submesh];
                GO.AddComponent<MeshFilter>().mesh = mesh;
                GO.AddComponent<BoxCollider>();

                Vector3 explosionPos = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + Random.Range(0, 0.5f), transform.position.z + Random.Range(-0.5f, 0.5f));
                GO.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(300, 500), explosionPos, 5);
                float life = 5 + Random.Range(0.0f, 5.0f);
                Destroy(GO, life);
                // A Mesh created in code is not freed along with its GameObject, so it is
                // destroyed on the same timer.
                Destroy(mesh, life);
            }
        }

        GetComponent<Renderer>().enabled = false;

        yield return new WaitForSeconds(0.2f);
        if (destroy)
        {
            Destroy(gameObject);
        }
    }
}
