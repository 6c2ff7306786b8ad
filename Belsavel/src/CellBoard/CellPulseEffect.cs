/*
 * While this component exists, every child renderer whose shared material uses the Unlit/Texture
 * shader is switched to a pulsing material. The renderer keeps its main texture, and glow and
 * frequency values are set on the material. The replaced materials are saved by renderer name and
 * put back when the component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Belsavel.CellBoard
{
    public class CellPulseEffect : MonoBehaviour
    {
        private Dictionary<string, Material> oldMaterials;
        /// <summary>
        /// Static, so every instance shares it. It is created from the Custom/Pulse shader the
        /// first time any instance needs it.
        /// </summary>
        private static Material pulseMaterial;
        private static float kPulseFrequency = 100f;
        private static float kPulseMaxGlow = 0.07f;

        void Awake()
        {
            ApplyPulseShader();
        }

        void OnDestroy()
        {
            DetachPulseShader();
        }

        void ApplyPulseShader()
        {
            if (!pulseMaterial)
            {
                pulseMaterial = new Material(Shader.Find("Custom/Pulse"));
            }

            if (oldMaterials == null)
            {
                oldMaterials = new Dictionary<string, Material>();
            }

            var cellRenderers = GetComponentsInChildren<Renderer>();
            foreach (var cellRenderer in cellRenderers)
            {
                // Only renderers whose shared material uses the Unlit/Texture shader are changed.
                // Renderers with other shaders, or with no material, keep what they have.
                if (cellRenderer.sharedMaterial != null &&
                    cellRenderer.sharedMaterial.shader == Shader.Find("Unlit/Texture"))
                {
                    oldMaterials[cellRenderer.name] = cellRenderer.sharedMaterial;
                    var texture = cellRenderer.sharedMaterial.mainTexture;

                    cellRenderer.material = pulseMaterial;
                    cellRenderer.material.mainTexture = texture;
                    cellRenderer.material.SetFloat("_MaxGlow", kPulseMaxGlow);
                    cellRenderer.material.SetFloat("_Frequency", kPulseFrequency);
                }
            }
        }

        private void DetachPulseShader()
        {
            var cellRenderers = GetComponentsInChildren<Renderer>();
            foreach (var cellRenderer in cellRenderers)
            {
                // A material is restored only where the renderer now uses Custom/Pulse and at
                // least one material was saved. The saved material is looked up by the renderer's
                // name.
                if (cellRenderer.material.shader == Shader.Find("Custom/Pulse") && oldMaterials.Count > 0)
                {
                    cellRenderer.material = oldMaterials[cellRenderer.name];
                }
            }
        }
    }
}
