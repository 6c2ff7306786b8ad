namespace Belsavel.Game
{
	/// <summary>
	/// A recipe type is a common interface for an entity that is tracked as a potential "customer" (pink dude) request
	/// </summary>
	public interface IRecipeType
	{
		/// <summary>
		/// Required to support message round trip to layout view to properly construct life cycle callbacks
		/// </summary>
		/// <value>The recipe amount message.</value>
		RecipeAmountMessage RecipeAmountMessage { get; }
	}
}
