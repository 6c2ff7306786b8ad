using Belsavel.Core.Protobuf;

namespace Belsavel.DisplayNotice
{
	// Message used to publish a message and then causes a view
	// to be instantiated and presented using a Presenter
	public interface INoticeMessage
	{
        /// <summary>
        /// The controller is created by name from ControllerNamespaceAndClassName, so renaming that
        /// class breaks the notice.
        /// </summary>
        DisplayNoticeMessage DisplayNotice { get; }
		string ControllerNamespaceAndClassName { get; }
    }
}
