/*
 * Implemented by objects that react to OnCTATap.
 */
using UnityEngine.EventSystems;

namespace Belsavel.Game
{
    public interface ICTATap
    {
        void OnCTATap();
    }

}
