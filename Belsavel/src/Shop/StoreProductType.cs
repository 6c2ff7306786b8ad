/*
 * Store product kinds with explicit, non-contiguous values: 2, 10 to 13, and 20.
 */
namespace Belsavel.Shop
{
	public enum StoreProductType
	{
		Bundle = 2,
		FavorPackage = 10,
		CoinPackage = 11,
		EnergyPackage = 12,
		FoodPackage = 13,
		Item = 20
	}
}
