/*
 * Bonus kinds. BonusTypeNone is fixed at 0 and the rest count up from 1.
 */
namespace Belsavel.Game
{
	public enum BonusType
	{
		BonusTypeNone = 0,
		BonusTypeCrossBlaster,
		BonusTypeExtraMoves,
		BonusTypeTypeDestroyer,
		BonusTypeEnergy,
		BonusTypeTileRemover,
		BonusTypeGemKey,
		BonusTypeGems,
	}
}
