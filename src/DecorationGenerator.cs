/*
 * Scatters one instance of each decoration prefab over a surface. For each prefab it casts a ray
 * inward from a random point, places the prefab at the hit, aligns it to the surface normal and
 * parents it to this object. Spawned decorations that carry a Generator are generated at level 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class DecorationGenerator : Generator {

    public List<GameObject> Decorations;

	// Use this for initialization
	void Start ()
    {
	}

    public override void Generate(int Level)
    {
        // Raycasts need a collider that matches the mesh, so any BoxCollider is swapped for a
        // MeshCollider during generation and the original collider setup is put back at the end.
        bool HadBoxCollider = (bool)gameObject.GetComponent<BoxCollider>();

        if (HadBoxCollider)
        {
            DestroyImmediate(gameObject.GetComponent<BoxCollider>());
        }

        bool HadMeshCollider = (bool)gameObject.GetComponent<MeshCollider>();

        if (!HadMeshCollider)
        {
            gameObject.AddComponent<MeshCollider>();
        }

        Vector3 Previous = transform.position;
        // The object is moved by a random offset of up to 15000 units and moved back afterwards;
        // rays are cast relative to the moved position.
        transform.Translate(Random.insideUnitSphere * 15000.0f);

        foreach (GameObject N in Decorations)
        {
            Ray R = new Ray(transform.position, Random.insideUnitSphere);

            // The ray starts 3000 units out in a random direction and points back through the
            // centre, so the 6000-unit cast spans the full diameter. The first collider hit is
            // used, and it need not belong to this object.
            R.origin = R.GetPoint(3000);
            R.direction = -R.direction;

            RaycastHit RH;

            if (Physics.Raycast(R, out RH, 6000.0f))                
            {
                GameObject New = Instantiate(N, RH.point, N.transform.rotation) as GameObject;

                New.transform.up = RH.normal;
                    
                if (New.GetComponent<Generator>() != null)
                {
                    New.GetComponent<Generator>().Generate(0);
                }

                New.transform.parent = transform;
            }
        }

        transform.position = Previous;

        if (!HadMeshCollider)
        {
            // Destroy is deferred to the end of the frame, unlike the DestroyImmediate above, so
            // the re-added BoxCollider briefly coexists with the MeshCollider.
            Destroy(gameObject.GetComponent<MeshCollider>());
        }

        if (HadBoxCollider)
        {
            gameObject.AddComponent<BoxCollider>();
        }
    }
}
