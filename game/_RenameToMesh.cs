/*
 * On Awake, renames every direct child of this object to "mesh".
 */
using System;
using UnityEngine;

[Serializable]
public class _RenameToMesh : MonoBehaviour
{
    public virtual void Awake()
    {
        foreach (Transform child in transform)
        {
            child.name = "mesh";
        }
    }
}
