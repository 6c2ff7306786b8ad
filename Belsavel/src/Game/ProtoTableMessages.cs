// Message types that only the protobuf type model (BradeVexbufTypeModel) names; fields are
// those its Write/Read bodies show, and none where it holds no body.
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The number in each ProtoMember is the field's tag on the wire, so changing or reusing a
	/// number changes how data already written is read back, while renaming a field does not.
	/// </summary>
	[Serializable, ProtoContract]
	public class AppLevelDataEndGameBundleCriteriaMessage : ProtobufMessage
	{
		/// <summary>
		/// protobuf-net writes nothing for an empty list, so a message read back can hold null here
		/// rather than an empty list; check for null before iterating.
		/// </summary>
		[ProtoMember(1)] public List<AppLevelDataEndGameBundleCriterionMessage> entries;
	}

	/// <summary>
	/// A contract with no members writes no fields and reads back as a fresh default instance.
	/// </summary>
	[Serializable, ProtoContract]
	public class AppLevelDataEndGameBundleCriterionMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class AppLevelDataEndGameBundlesMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// LevelProgress only exposes the stored field, so code that reads through
	/// ILevelProgressMessage gets null whenever tag 1 was absent from the data.
	/// </summary>
	[Serializable, ProtoContract]
	public class AppLevelProgressMessage : ProtobufMessage, Belsavel.Levels.ILevelProgressMessage
	{
		[ProtoMember(1)] public Belsavel.Levels.LevelProgressMessage levelProgress;
		public Belsavel.Levels.LevelProgressMessage LevelProgress { get { return levelProgress; } }
	}

	[Serializable, ProtoContract]
	public class ChainLockMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ConveyorBeltMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class ConveyorBeltSectionMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class EditorLevelMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// Each field is a plain int, so a field missing from the data and one holding 0 both read back
	/// as 0.
	/// </summary>
	[Serializable, ProtoContract]
	public class FacebookDialogConstantsMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int maxInboxMessages;
		[ProtoMember(2)] public int incentivizationThreshold;
		[ProtoMember(3)] public int connectDialogInterval;
		[ProtoMember(4)] public int appStartPopupInterval;
		[ProtoMember(5)] public int appStartPopupTime;
		[ProtoMember(6)] public int appStartInboxInterval;
		[ProtoMember(7)] public int appStartInboxMinMessages;
	}

	[Serializable, ProtoContract]
	public class GlassDescriptorMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GlassDescriptorToIntDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class GoalDropMessage : ProtobufMessage
	{
		[ProtoMember(1)] public RecipeAmountToIntDictionaryMessage amounts;
		[ProtoMember(2)] public int minAmount;
	}

	[Serializable, ProtoContract]
	public class GoalGlassMessage : ProtobufMessage
	{
		[ProtoMember(1)] public RecipeAmountToIntDictionaryMessage amounts;
		[ProtoMember(2)] public GlassDescriptorToIntDictionaryMessage collectiblesToAdd;
	}

	/// <summary>
	/// Entries are RecipeAmountMessage, whose Equals ignores amount, so two entries for the same
	/// tile or slot kind with different amounts count as equal in Contains, IndexOf or a hash set.
	/// </summary>
	[Serializable, ProtoContract]
	public class GoalRecipeMessage : ProtobufMessage
	{
		[ProtoMember(1)] public List<RecipeAmountMessage> amounts;
	}

	[Serializable, ProtoContract]
	public class RecipeAmountToIntDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SocialPlatformMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class SplitterAttributeMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int fallSize;
		[ProtoMember(2)] public int minPotentialPieces;
		[ProtoMember(3)] public int maxPotentialPieces;
		[ProtoMember(4)] public int fillCount;
		[ProtoMember(5)] public int fillSize;
	}

	[Serializable, ProtoContract]
	public class TileAttributeDictionaryMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TileAttributeMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertyBurrowMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertyChargeableMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertyColoredMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int tileColor;
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertyControlMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertyDropIngredientMessage : ProtobufMessage
	{
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertyPinataMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int color;
		[ProtoMember(2)] public int stage;
	}

	/// <summary>
	/// Tile.MakeSpecial fills this message: tileColor is the tile's colour, with a colourless tile
	/// (-1) stored as 0, and specialType is a SpecialTileType cast to int, so the enum's numeric
	/// values are what is stored.
	/// </summary>
	[Serializable, ProtoContract]
	public class TilePrimaryPropertySpecialMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int tileColor;
		[ProtoMember(2)] public int specialType;
	}

	[Serializable, ProtoContract]
	public class TilePrimaryPropertySpreadablePlusMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int layer;
	}

	/// <summary>
	/// Every nested property is its own optional message, so any that were not written read back as
	/// null.
	/// </summary>
	[Serializable, ProtoContract]
	public class TileSlotPropertiesMessage : ProtobufMessage
	{
		[ProtoMember(1)] public List<int> types;
		[ProtoMember(2)] public TileSlotPropertyGlassMessage glass;
		[ProtoMember(3)] public TileSlotPropertyTrappedMessage trapped;
		/// <summary>
		/// wallRight and wallTop share one message type and differ only by tag (4 and 5);
		/// exchanging the tags would exchange the two walls on read.
		/// </summary>
		[ProtoMember(4)] public TileSlotPropertyWallMessage wallRight;
		[ProtoMember(5)] public TileSlotPropertyWallMessage wallTop;
		[ProtoMember(6)] public TileSlotPropertyChainMessage chain;
	}

	[Serializable, ProtoContract]
	public class TileSlotPropertyChainMessage : ProtobufMessage
	{
		[ProtoMember(1)] public List<int> regions;
	}

	[Serializable, ProtoContract]
	public class TileSlotPropertyGlassMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int count;
		[ProtoMember(2)] public int groupId;
		/// <summary>
		/// protobuf-net writes an enum as its integer value, so reordering or renumbering
		/// GlassType's members changes what stored glass data means.
		/// </summary>
		[ProtoMember(3)] public GlassType glassType;
		[ProtoMember(4)] public bool isAnchor;
		[ProtoMember(5)] public int rotation;
		[ProtoMember(6)] public int width;
		[ProtoMember(7)] public int height;
		[ProtoMember(8)] public bool cantHaveCollectible;
	}

	[Serializable, ProtoContract]
	public class TileSlotPropertyWallMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public bool permanent;
		[ProtoMember(3)] public int count;
	}

	[Serializable, ProtoContract]
	public class TileToPrefabMapMessage : ProtobufMessage
	{
		[ProtoMember(1)] public IntToStringDictionaryMessage normalTiles;
		[ProtoMember(2)] public IntToStringDictionaryMessage rowBlasterTiles;
		[ProtoMember(3)] public IntToStringDictionaryMessage columnBlasterTiles;
		[ProtoMember(4)] public IntToStringDictionaryMessage crossBlasterTiles;
		[ProtoMember(5)] public string fireworkTile;
		[ProtoMember(6)] public string typeDestroyerTile;
		[ProtoMember(7)] public IntToStringDictionaryMessage propertyTiles;
		[ProtoMember(8)] public IntToStringDictionaryMessage dropIngredientTiles;
	}

	/// <summary>
	/// One int actionType sits beside three optional payload messages, each under its own tag.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialActionMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int actionType;
		[ProtoMember(2)] public TutorialActionSwapMessage swap;
		[ProtoMember(3)] public TutorialActionSelectBoostMessage selectBoost;
		[ProtoMember(4)] public TutorialActionUseBoostOnSlotMessage useBoostOnSlot;
	}

	[Serializable, ProtoContract]
	public class TutorialActionSelectBoostMessage : ProtobufMessage
	{
		/// <summary>
		/// Stored as BonusType's integer value, so changing that enum's numbering changes which
		/// boost a stored tutorial selects.
		/// </summary>
		[ProtoMember(1)] public BonusType bonusType;
	}

	/// <summary>
	/// Both slots are stored as separate x and y ints; since a missing field also reads as 0, a
	/// slot at (0, 0) and an absent coordinate look the same.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialActionSwapMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int slot1X;
		[ProtoMember(2)] public int slot1Y;
		[ProtoMember(3)] public int slot2X;
		[ProtoMember(4)] public int slot2Y;
	}

	[Serializable, ProtoContract]
	public class TutorialActionUseBoostOnSlotMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int slotX;
		[ProtoMember(2)] public int slotY;
	}

	/// <summary>
	/// Arrow, dialog, large dialog and spotlight each embed a TutorialComponentMessage under tag 1
	/// for their placement, then add their own fields from tag 2 on, keeping portrait and landscape
	/// values apart.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialComponentArrowMessage : ProtobufMessage
	{
		[ProtoMember(1)] public TutorialComponentMessage component;
		[ProtoMember(2)] public int portraitDirection;
		[ProtoMember(3)] public int landscapeDirection;
	}

	[Serializable, ProtoContract]
	public class TutorialComponentDialogMessage : ProtobufMessage
	{
		[ProtoMember(1)] public TutorialComponentMessage component;
		[ProtoMember(2)] public string text;
	}

	[Serializable, ProtoContract]
	public class TutorialComponentLargeDialogMessage : ProtobufMessage
	{
		[ProtoMember(1)] public TutorialComponentMessage component;
		[ProtoMember(2)] public int _contentType;
		[ProtoMember(3)] public string text;
		[ProtoMember(4)] public string headerText;
		[ProtoMember(5)] public string dialogVideo;
	}

	/// <summary>
	/// Positions are floats kept twice, once for portrait and once for landscape.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialComponentMessage : ProtobufMessage
	{
		[ProtoMember(1)] public float portraitX;
		[ProtoMember(2)] public float portraitY;
		[ProtoMember(3)] public float landscapeX;
		[ProtoMember(4)] public float landscapeY;
	}

	[Serializable, ProtoContract]
	public class TutorialComponentSpotlightMessage : ProtobufMessage
	{
		[ProtoMember(1)] public TutorialComponentMessage component;
		[ProtoMember(2)] public int portraitWidth;
		[ProtoMember(3)] public int portraitHeight;
		[ProtoMember(4)] public int landscapeWidth;
		[ProtoMember(5)] public int landscapeHeight;
		[ProtoMember(6)] public int _highlightType;
	}

	/// <summary>
	/// types lists TutorialComponentType values, written as integers, beside one optional message
	/// per component kind.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialComponentsMessage : ProtobufMessage
	{
		[ProtoMember(1)] public List<TutorialComponentType> types;
		[ProtoMember(2)] public TutorialComponentArrowMessage arrow;
		[ProtoMember(3)] public TutorialComponentDialogMessage dialog;
		[ProtoMember(4)] public TutorialComponentSpotlightMessage spotlight;
		[ProtoMember(5)] public TutorialComponentLargeDialogMessage largeDialog;
	}

	[Serializable, ProtoContract]
	public class TutorialDictionaryMessage : ProtobufMessage
	{
	}

	/// <summary>
	/// steps keeps its list order through serialization, so the order written is the order read.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialMessage : ProtobufMessage
	{
		[ProtoMember(1)] public List<TutorialStepMessage> steps;
		[ProtoMember(2)] public int seed;
		[ProtoMember(3)] public bool disablePauseButton;
		[ProtoMember(4)] public bool disableReplayButton;
		[ProtoMember(5)] public bool disableEndGameBonus;
		[ProtoMember(6)] public List<int> disabledSpecialTileTypes;
	}

	/// <summary>
	/// slotsToHighlight holds Belsavel.Puzzle.TileSlotMessage entries, while the slot and tile
	/// properties to highlight are plain ints.
	/// </summary>
	[Serializable, ProtoContract]
	public class TutorialStepMessage : ProtobufMessage
	{
		[ProtoMember(1)] public TutorialActionMessage action;
		[ProtoMember(2)] public TutorialComponentsMessage components;
		[ProtoMember(3)] public float delay;
		[ProtoMember(4)] public List<Belsavel.Puzzle.TileSlotMessage> slotsToHighlight;
		[ProtoMember(5)] public List<int> slotPropertiesToHighlight;
		[ProtoMember(6)] public List<int> tilePropertiesToHighlight;
		[ProtoMember(7)] public bool grayOutBoard;
		[ProtoMember(8)] public bool highlightTargeting;
	}

	/// <summary>
	/// It has no members of its own; its int-to-WorldMapVignetteMessage entries live in the
	/// ProtobufDictionary base, and it is marked ProtoContractTemplate where every other type here
	/// uses ProtoContract.
	/// </summary>
	[Serializable, ProtoContractTemplate]
	public class WorldMapVignetteDictionaryMessage : ProtobufDictionary<int, WorldMapVignetteMessage>
	{
	}
}
