/*
 * A hook that returns the change event to submit, given the original event and a version number.
 */
using Belsavel.Core;

namespace Belsavel.Core.ChangeEvents
{
	public interface IChangeEventPreCommitHook
	{
		IChangeEvent EditChangeEventBeforeSubmit(IChangeEvent eventMessage, uint eventVersion);
	}
}
