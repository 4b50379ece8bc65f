/*
 * On start, sharpens this renderer's main texture by biasing mipmap selection.
 */
using System;
using UnityEngine;

[Serializable]
public class Qualitytest : MonoBehaviour
{

    public virtual void Start() => renderer.material.mainTexture.mipMapBias = -0.5f;
}
