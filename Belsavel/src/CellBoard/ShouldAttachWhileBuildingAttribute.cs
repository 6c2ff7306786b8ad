/*
 * An attribute that carries one boolean, fixed by its constructor and read back through
 * ShouldAttachWhileBuilding. It can go on any target and is inherited by subclasses.
 */
namespace Belsavel.CellBoard
{
    [System.AttributeUsage(System.AttributeTargets.All, Inherited = true)]
    public class ShouldAttachWhileBuildingAttribute : System.Attribute
    {
        private bool _shouldAttachWhileBuilding;

        public ShouldAttachWhileBuildingAttribute(bool value)
        {
            _shouldAttachWhileBuilding = value;
        }

        public bool ShouldAttachWhileBuilding
        {
            get { return _shouldAttachWhileBuilding;}
        }
    }
}
