/*
 * Stamps bullet-hole decals with the same probe logic as the player class, but into a decal
 * container whose object name arrives at runtime through DecalOther, and it applies no material
 * tint. Update runs setup across frames: it binds the container, builds the decal mesh and cutter,
 * and parks the probe at height 9999. Only after that does it start marking. When some other code
 * moves the probe below 800, it steps back, raycasts 3 units forward and projects one decal onto a
 * hit object named mesh.
 */
using System;

[System.Serializable]
public class BulletDecalsOther : UnityEngine.MonoBehaviour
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
	/// <summary>
	/// Setup stage: 0 waiting for a name, 1 building the mesh, 2 ready to mark.
	/// </summary>
	private int setupStep;
	/// <summary>
	/// Name of the scene object whose children hold the target DS_Decals. The "none" default holds
	/// setup back until another component writes a real name.
	/// </summary>
	public string DecalOther;
	public UnityEngine.Vector3 OtherEnemyPos;

	public BulletDecalsOther()
	{
		m_DecalProjectors = new System.Collections.Generic.List<Edelweiss.DecalSystem.DecalProjector>();
		decalProjectorOffset = 0.02f;
		decalScale = new UnityEngine.Vector3(1.2f, 1.2f, 1.2f);
		cullingAngle = 90f;
		meshOffset = 0.01f;
		DecalOther = "none";
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Setup waits until DecalOther names a decal object. setupStep moves 0 to 1 to 2 in turn, so
		// the find and the mesh build each run once.
		if (DecalOther != "none" && setupStep == 0)
		{
			// Find returns null for an unknown name, and this line would then throw every frame
			// while setupStep stays 0.
			m_Decals = (DS_Decals)UnityEngine.GameObject.Find(DecalOther).GetComponentInChildren(typeof(DS_Decals));
			setupStep = 1;
		}
		if (setupStep == 1)
		{
			m_DecalsMesh = new Edelweiss.DecalSystem.DecalsMesh(m_Decals);
			m_DecalsMeshCutter = new Edelweiss.DecalSystem.DecalsMeshCutter();
			// Once set, m_Decals and the mesh objects stay bound for the life of this component,
			// because setupStep never returns to 0 or 1.
			m_WorldToDecalsMatrix = m_Decals.CachedTransform.worldToLocalMatrix;
			this.transform.position = new UnityEngine.Vector3(this.transform.position.x, 9999, this.transform.position.z);
			setupStep = 2;
		}
		// Marking waits for setupStep 2, so a probe moved before setup ends draws nothing.
		if (this.transform.position.y < 800 && setupStep == 2)
		{
			this.transform.Translate(0f, 0f, -0.5f, UnityEngine.Space.Self);
			UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
			if (UnityEngine.Physics.Raycast(this.transform.position, this.transform.TransformDirection(0f, 0f, 1f), out hit, 3f))
			{
				if (hit.transform.name == "mesh")
				{
					// 0.02 times a length-2 direction places the projector 0.04 units behind the
					// hit point along the shot.
					UnityEngine.Vector3 projectorPosition = hit.point - decalProjectorOffset * this.transform.TransformDirection(0f, 0f, 2f);
					UnityEngine.Quaternion projectorRotation = UnityEngine.Quaternion.LookRotation(this.transform.up, -this.transform.forward);
					// The random spin about the shot axis gives each hole a different orientation.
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
						// For every hit the projector is registered first, then the target mesh
						// with its world and local matrices is added, then the cut, vertex offset
						// and upload follow.
						m_DecalsMesh.AddProjector(tempProjector);
						m_DecalsMesh.Add(meshToDecal, hit.collider.renderer.transform.worldToLocalMatrix, hit.collider.renderer.transform.localToWorldMatrix);
						m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
						m_DecalsMesh.OffsetActiveProjectorVertices();
						m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
						// A miss leaves the probe below 800, so it keeps stepping back 0.5 units a
						// frame and casting until it hits a mesh.
						this.transform.position = new UnityEngine.Vector3(this.transform.position.x, 9999, this.transform.position.z);
					}
				}
			}
		}
	}
}
