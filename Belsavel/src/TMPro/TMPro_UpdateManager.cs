/*
 * Gathers TextMeshPro objects into one list shared by all instances, and raises the pre-render
 * event before the camera renders.
 */
using UnityEngine;
using System.Collections.Generic;


namespace TMPro
{
    [ExecuteInEditMode]
    public class TMPro_UpdateManager : MonoBehaviour
    {

        private static List<TextMeshPro> m_objectList;


        private void Awake()
        {
        }


        public void ScheduleObjectForUpdate(TextMeshPro obj)
        {
            // The list is created on first use, and adding the same object twice stores it twice.
            if (m_objectList == null) { m_objectList = new List<TextMeshPro>(); }

            m_objectList.Add(obj);
        }


        void OnPreRender()
        {
            TMPro_EventManager.ON_PRE_RENDER_OBJECT_CHANGED();
        }
    }
}
