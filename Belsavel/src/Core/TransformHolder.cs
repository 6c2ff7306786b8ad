/*
 * Marker component that holds a chosen Transform. GetTransformReference returns the transformRef
 * of the first holder found on the object or its children, or null if none is found.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public class TransformHolder : MonoBehaviour
    {
        public Transform transformRef;
        
        public static Transform GetTransformReference(GameObject obj)
        {
            TransformHolder component = obj.GetComponentInChildren<TransformHolder>();

            if (component != null)
            {
                return component.transformRef;
            }
            
            return null;
        }
    }

}
