using Belsavel.CellBoard;
using Belsavel.Currency;
using Belsavel.Expansion;

namespace Belsavel.Game
{
	/// <summary>
	/// The game's expansion model: an expansion starts once its cash cost is paid (its change
	/// event says it was not bought with favor).
	/// </summary>
	public class AppExpansionModel : ExpansionModel
	{
		public AppExpansionModel(IExpansionMessage expansionMessage, IExpansionFeatureDatasource datasource)
			: base(expansionMessage, datasource)
		{
		}

		public override bool CanStartUserExpansion()
		{
			return base.CanStartUserExpansion() && CurrencyManager.Instance.CheckIfUserCanAfford(ExpansionMessage.cost, CurrencyManager.CurrencyType.CASH);
		}

		public override void StartUserExpansion()
		{
			CurrencyManager.Instance.SpendCurrency(ExpansionMessage.cost, CurrencyManager.CurrencyType.CASH);
			AddUserExpansion();
		}
	}
}
