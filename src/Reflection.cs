/*
 * Creates a 64-pixel cubemap when none is assigned and binds it to the material's _Cube property.
 * Each frame, after updates, it re-renders that cubemap from this object's camera.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public partial class Reflection : MonoBehaviour
{
    public Cubemap cubemap;
    
    public virtual void Start()
    {
        if (cubemap == null)
        {
            cubemap =
                new Cubemap(64, TextureFormat.ARGB32, false);
            renderer.material.SetTexture("_Cube", cubemap);
        }
    }
    public virtual void LateUpdate()
    {
        // Mask 63 sets bits 0–5, so all six faces are rendered.
        camera.RenderToCubemap(cubemap, 63);
    }
    public virtual void  Main() {
    }
}
