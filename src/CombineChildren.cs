/*
 * Merges the meshes of every enabled child renderer into one mesh per shared material, so each
 * material draws as a single combined mesh. Start collects mesh instances into a table keyed by
 * material and disables the source renderers. It then puts the combined mesh on this object when
 * only one material is found, or on a new child object for each material when there are several.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {

	public bool generateTriangleStrips = true;

	void Start() {
		Component[] filters  = GetComponentsInChildren(typeof(MeshFilter));
		// Converts world space into this object's local space, so combined vertices line up under
		// this transform.
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		System.Collections.Hashtable materialToMesh = new System.Collections.Hashtable();

		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer  = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance  = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				// With no rotation or scale, a child at world (5,0,0) under this object at world
				// (2,0,0) gets a matrix that places its vertices at local (3,0,0).
				instance.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++) {
					// Clamps the submesh index, so a renderer with three materials on a
					// two-submesh mesh maps material 2 to submesh 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

					// The Hashtable indexer yields null for an unseen material, which sends the
					// first instance for it into the else branch.
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null) {
						objects.Add(instance);
					}
					else {
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);
					}
				}

				// Only children whose meshes were combined are hidden, so none of them draws
				// twice.
				curRenderer.enabled = false;
			}
		}
		
		foreach (DictionaryEntry de in materialToMesh) {
			ArrayList elements  = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances  = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			// We have a maximum of one material, so just attach the mesh to our own game object
			if (materialToMesh.Count == 1) {
				// Make sure we have a mesh filter & renderer
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				// String lookup; a missing component converts to false.
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
				
				MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			// We have multiple materials to take care of, build one mesh / gameobject for each material
			// and parent it to this object
			else {
				GameObject go = new GameObject("Combined mesh");
				// An identity local transform keeps the combined vertices, already in this
				// object's space, where they belong.
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances);
			}
		}
	}
}
