/*
 * At Start, gives each material on this object's and its children's mesh and skinned mesh
 * renderers the shader that Shader.Find returns for its current shader name.
 */
using UnityEngine;
using System.Collections.Generic;

public class FixShader : MonoBehaviour
{
    List<Material> thisMaterial;
    List<string> shaders;

    // Use this for initialization
    void Start()
    {
        thisMaterial = new List<Material>(6);
        // Names are kept in a parallel list, so shaders[i] is always the name recorded for
        // thisMaterial[i].
        shaders = new List<string>(6);
        MeshRenderer[] meshRender = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0, imax = meshRender.Length; i < imax; i++)
        {
            for (int j = 0, jmax = meshRender[i].materials.Length; j < jmax; j++)
            {
                // Renderer.materials hands back the renderer's own material instances, so the
                // reassignment does not change shared material assets.
                Material material = meshRender[i].materials[j];
                thisMaterial.Add(material);
                shaders.Add(material.shader.name);
            }
        }
        SkinnedMeshRenderer[] skinRender = GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0, imax = skinRender.Length; i < imax; i++)
        {
            for (int j = 0, jmax = skinRender[i].materials.Length; j < jmax; j++)
            {
                Material material = skinRender[i].materials[j];
                thisMaterial.Add(material);
                shaders.Add(material.shader.name);
            }
        }

        for (int i = 0; i < thisMaterial.Count; i++)
        {
            thisMaterial[i].shader = Shader.Find(shaders[i]);
        }
    }
}
