using Belsavel.Expansion;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's expansion sign, whose model pays for the expansion it starts.
	/// </summary>
	public class AppExpansionBehaviour : ExpansionBehaviour
	{
		protected override void LoadExpansionModel(IExpansionFeatureDatasource datasource)
		{
			ExpansionModel = new AppExpansionModel(ExpansionMessage, datasource);
		}
	}
}
