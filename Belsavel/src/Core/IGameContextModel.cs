/*
 * A model that is set up by passing a GameContextController to InitGameContextModel.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
	public interface IGameContextModel
	{
		void InitGameContextModel(GameContextController gcController);
	}
}
