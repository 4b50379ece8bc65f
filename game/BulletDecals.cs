/*
 * Stamps bullet-hole decals onto level geometry with a probe object that parks itself high above
 * the scene. Start binds the decal container named "Bullet Decals MainPlayer" and tints its
 * material. Update does nothing until some other code moves the probe below height 800. It then
 * steps the probe back, casts a short ray forward, projects one decal onto the mesh it hits and
 * parks the probe again.
 */
using System;

[System.Serializable]
public class BulletDecals : UnityEngine.MonoBehaviour
{
	private DS_Decals m_Decals;
	private UnityEngine.Matrix4x4 m_WorldToDecalsMatrix;
	private System.Collections.Generic.List<Edelweiss.DecalSystem.DecalProjector> m_DecalProjectors;
	private Edelweiss.DecalSystem.DecalsMesh m_DecalsMesh;
	private Edelweiss.DecalSystem.DecalsMeshCutter m_DecalsMeshCutter;
	private float decalProjectorOffset;
	private UnityEngine.Vector3 decalScale;
	private float cullingAngle;
	private float meshOffset;

	public BulletDecals()
	{
		m_DecalProjectors = new System.Collections.Generic.List<Edelweiss.DecalSystem.DecalProjector>();
		decalProjectorOffset = 0.02f;
		decalScale = new UnityEngine.Vector3(1.2f, 1.2f, 1.2f);
		cullingAngle = 90f;
		meshOffset = 0.01f;
	}

	public virtual void Start()
	{
		// Find returns null when no such object exists, and this line then throws, so the
		// container must be in the scene before Start runs.
		m_Decals = (DS_Decals)UnityEngine.GameObject.Find("Bullet Decals MainPlayer").GetComponentInChildren(typeof(DS_Decals));
		// The renderer is looked up three times: it gets the player colour, that colour is read
		// back, and it is written again with alpha 0.9.
		UnityEngine.GameObject.Find("Bullet Decals MainPlayer/Decals Mesh Renderer").renderer.material.color = MainMatchmaker.MyColor;
		UnityEngine.Color holeColor = UnityEngine.GameObject.Find("Bullet Decals MainPlayer/Decals Mesh Renderer").renderer.material.color;
		holeColor.a = 0.9f;
		UnityEngine.GameObject.Find("Bullet Decals MainPlayer/Decals Mesh Renderer").renderer.material.color = holeColor;
		m_DecalsMesh = new Edelweiss.DecalSystem.DecalsMesh(m_Decals);
		m_DecalsMeshCutter = new Edelweiss.DecalSystem.DecalsMeshCutter();
		m_WorldToDecalsMatrix = m_Decals.CachedTransform.worldToLocalMatrix;
		// Parking at y 9999 keeps the probe idle, because Update acts only below 800.
		this.transform.position = new UnityEngine.Vector3(this.transform.position.x, 9999, this.transform.position.z);
	}

	public virtual void Update()
	{
		if (this.transform.position.y < 800)
		{
			// Each active frame steps 0.5 units back along local z before casting, so the 3-unit
			// ray starts behind where the probe was placed.
			this.transform.Translate(0f, 0f, -0.5f, UnityEngine.Space.Self);
			UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
			if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.TransformDirection(0f, 0f, 1f), out hit, 3f))
			{
				if (hit.transform.name == "mesh")
				{
					// TransformDirection ignores scale, so the offset is 0.02 times a length-2
					// vector: the projector sits 0.04 units from the hit point, back toward the
					// probe.
					UnityEngine.Vector3 projectorPosition = hit.point - decalProjectorOffset * this.transform.TransformDirection(0f, 0f, 2f);
					// The projector looks along the probe's up with its own up opposite the shot.
					// The next line then spins it by a random 0 to 360 degrees about that axis.
					UnityEngine.Quaternion projectorRotation = UnityEngine.Quaternion.LookRotation(this.transform.up, -this.transform.forward);
					projectorRotation *= UnityEngine.Quaternion.Euler(0f, UnityEngine.Random.value * 360, 0f);
					UnityEngine.MeshCollider meshCollider = hit.collider.GetComponent<UnityEngine.MeshCollider>();
					UnityEngine.Mesh meshToDecal = null;
					if (meshCollider != null)
					{
						meshToDecal = meshCollider.sharedMesh;
					}
					if (meshToDecal != null)
					{
						Edelweiss.DecalSystem.DecalProjector tempProjector = new Edelweiss.DecalSystem.DecalProjector(projectorPosition, projectorRotation, decalScale, cullingAngle, meshOffset, 0, 0);
						m_DecalProjectors.Add(tempProjector);
						// The order per hit is: register the projector, add the target mesh with
						// its matrices, cut, offset the new vertices, then push the result to the
						// container.
						m_DecalsMesh.AddProjector(tempProjector);
						m_DecalsMesh.Add(meshToDecal, hit.collider.renderer.transform.worldToLocalMatrix, hit.collider.renderer.transform.localToWorldMatrix);
						m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
						m_DecalsMesh.OffsetActiveProjectorVertices();
						m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
						// The probe is parked only after a decal is made. A miss leaves it below
						// 800, so it keeps stepping back and casting every frame.
						this.transform.position = new UnityEngine.Vector3(this.transform.position.x, 9999, this.transform.position.z);
					}
				}
			}
		}
	}
}
