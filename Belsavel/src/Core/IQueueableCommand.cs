/*
 * A queued command. Process receives a callback to call when the next command may run.
 */
using System;

namespace Belsavel.Core
{
	public interface IQueueableCommand
	{
		void Process(Action doNextProcessCallback);
	}
}
