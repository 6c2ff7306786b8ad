/*
 * Converts several app-level game messages to and from the protobuf wire format using
 * protobuf-net's ProtoReader and ProtoWriter, with one static Read or Write overload per message
 * type in a partial TypeModel. Each Write first rejects any runtime type other than the exact
 * declared one. It then emits fields in ascending field-number order and wraps each nested message
 * in a StartSubItem/EndSubItem pair around a call to the overload for that nested type. Each Read
 * loops over field headers and creates and registers its instance only when needed. It merges into
 * any instance passed in, skips unrecognised field numbers, and accepts repeated integers in both
 * packed and unpacked form.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Belsavel.Game;
using Belsavel.Game.LimitedTimeEvents;
using Belsavel.LimitedTimeEvents;
using Belsavel.Levels;
using Belsavel.Puzzle;

namespace Belsavel.Core.Protobuf
{
    public sealed partial class BradeVexbufTypeModel : TypeModel
    {
        /// <summary>
        /// Reads an AppLevelMessage field by field until the reader reports no more headers,
        /// merging into appLevelMessage when one is passed in. A null appLevelMessage is created only when the first field
        /// is seen, or at the end if there were none, so the result is never null.
        /// </summary>
        private static AppLevelMessage Read(AppLevelMessage appLevelMessage, ProtoReader protoReader)
        {
            // The header value is the field number, and the loop ends when ReadFieldHeader returns
            // 0. That happens at the end of the stream or, inside a nested message, at the end of
            // the bytes the enclosing StartSubItem allowed.
            int key;
            while ((key = protoReader.ReadFieldHeader()) > 0)
            {
                // These scratch variables are shared by all branches: item holds the token between
                // StartSubItem and EndSubItem, and num holds either an integer value or the field
                // number of a repeated run.
                SubItemToken item;
                int num;
                if (key == 1)
                {
                    // Every branch repeats this create-and-NoteObject block so the instance exists
                    // and is registered with the reader before any field is stored on it or any
                    // nested read begins.
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // The current nested value is passed in so that a second field-1 entry merges
                    // into the first rather than replacing it. For example, one entry carrying
                    // some editor-level fields and a later one carrying others end up combined in
                    // a single EditorLevelMessage.
                    EditorLevelMessage editorLevelMessage = appLevelMessage.editorLevelMessage;
                    // StartSubItem consumes the length prefix and limits the nested Read to
                    // exactly those bytes, so the nested header loop stops at the end of the
                    // nested message. EndSubItem must follow to restore the outer limit, or later
                    // headers would be read at the wrong position.
                    item = ProtoReader.StartSubItem(protoReader);
                    EditorLevelMessage readEditorLevel = Read(editorLevelMessage, protoReader);
                    ProtoReader.EndSubItem(item, protoReader);
                    // The field is assigned only for a non-null result, so a null from the nested
                    // read leaves whatever value was already there.
                    if (readEditorLevel != null)
                        appLevelMessage.editorLevelMessage = readEditorLevel;
                    continue;
                }
                if (key == 2)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // The pattern is the same as for field 1: the existing goal is handed to the
                    // nested Read so repeated goal entries merge into one object.
                    LevelGoalMessage goal = appLevelMessage.goal;
                    item = ProtoReader.StartSubItem(protoReader);
                    LevelGoalMessage levelGoalMessage = Read(goal, protoReader);
                    ProtoReader.EndSubItem(item, protoReader);
                    if (levelGoalMessage != null)
                        appLevelMessage.goal = levelGoalMessage;
                    continue;
                }
                if (key == 3)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // Each occurrence overwrites the previous value, so the last one wins. If
                    // field 3 arrives twice with 10 and then 20, resourceAmount ends up as 20.
                    num = protoReader.ReadInt32();
                    appLevelMessage.resourceAmount = num;
                    continue;
                }
                if (key == 4)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    num = protoReader.ReadInt32();
                    // minMatches is also last-wins, and a field that is absent from the stream
                    // leaves the property untouched rather than resetting it.
                    appLevelMessage.minMatches = num;
                    continue;
                }
                if (key == 5)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // New values are appended to any list already on the message, never replacing
                    // it. For example, an existing [100] followed by wire values 200 and 300 gives
                    // [100, 200, 300].
                    List<int> targetScores = appLevelMessage.targetScores;
                    // intList keeps the original reference so the code can tell afterwards whether
                    // a new list had to be created.
                    List<int> intList = targetScores;
                    if (targetScores == null)
                        targetScores = new List<int>();
                    // Both encodings are accepted. WireType.String means a packed block of varints
                    // under a single length prefix, and any other wire type means each value
                    // carries its own header with this field number.
                    if (protoReader.WireType != WireType.String)
                    {
                        // The field number is saved so TryReadFieldHeader can drain a consecutive
                        // run of the same field inside this branch.
                        num = protoReader.FieldNumber;
                        do
                        {
                            targetScores.Add(protoReader.ReadInt32());
                        }
                        while (protoReader.TryReadFieldHeader(num));
                    }
                    else
                    {
                        item = ProtoReader.StartSubItem(protoReader);
                        // HasSubValue stays true while bytes remain in the packed block. An empty
                        // block adds nothing but still passes through StartSubItem and EndSubItem.
                        while (ProtoReader.HasSubValue(WireType.Variant, protoReader))
                            targetScores.Add(protoReader.ReadInt32());
                        ProtoReader.EndSubItem(item, protoReader);
                    }
                    // If the message already owned the list, the appended values are already
                    // visible on it, so null here skips a redundant assignment. If the list was
                    // created here, it differs from the original null and is stored. For example,
                    // with no list before and values 5 and 6 on the wire, the message gets a new
                    // list [5, 6].
                    intList = intList == targetScores ? null : targetScores;
                    if (intList != null)
                        appLevelMessage.targetScores = intList;
                    continue;
                }
                if (key == 6)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // Tile attributes merge into the existing dictionary message in the same way
                    // as the other single nested fields.
                    TileAttributeDictionaryMessage attributeDictionary = appLevelMessage.tileAttributes;
                    item = ProtoReader.StartSubItem(protoReader);
                    TileAttributeDictionaryMessage attributeDictionaryMessage = Read(attributeDictionary, protoReader);
                    ProtoReader.EndSubItem(item, protoReader);
                    if (attributeDictionaryMessage != null)
                        appLevelMessage.tileAttributes = attributeDictionaryMessage;
                    continue;
                }
                if (key == 7)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // Slots follow the same append-or-create rule as targetScores, but each
                    // element is a length-delimited message, so there is no packed form to handle.
                    List<AppTileSlotMessage> slots = appLevelMessage.slots;
                    List<AppTileSlotMessage> appTileSlotMessageList = slots;
                    if (slots == null)
                        slots = new List<AppTileSlotMessage>();
                    // Consecutive field-7 entries are drained here. A field-7 entry that appears
                    // after some other field re-enters this branch through the outer loop and
                    // appends to the same list.
                    num = protoReader.FieldNumber;
                    do
                    {
                        item = ProtoReader.StartSubItem(protoReader);
                        // Null is passed so each slot starts as a new object instead of merging
                        // into an earlier element.
                        AppTileSlotMessage tileSlotMessage = Read((AppTileSlotMessage)null, protoReader);
                        ProtoReader.EndSubItem(item, protoReader);
                        slots.Add(tileSlotMessage);
                    }
                    while (protoReader.TryReadFieldHeader(num));
                    // The list is assigned only when it was created in this branch, and an
                    // existing list has already been extended in place.
                    appTileSlotMessageList = appTileSlotMessageList == slots ? null : slots;
                    if (appTileSlotMessageList != null)
                        appLevelMessage.slots = appTileSlotMessageList;
                    continue;
                }
                if (key == 8)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // Conveyor belts use the same repeated-message pattern as slots: a fresh
                    // object for each element, appended to the existing list or to a newly created
                    // one.
                    List<ConveyorBeltMessage> conveyorBelts = appLevelMessage.conveyorBelts;
                    List<ConveyorBeltMessage> conveyorBeltMessageList = conveyorBelts;
                    if (conveyorBelts == null)
                        conveyorBelts = new List<ConveyorBeltMessage>();
                    num = protoReader.FieldNumber;
                    do
                    {
                        item = ProtoReader.StartSubItem(protoReader);
                        ConveyorBeltMessage conveyorBelt = Read((ConveyorBeltMessage)null, protoReader);
                        ProtoReader.EndSubItem(item, protoReader);
                        conveyorBelts.Add(conveyorBelt);
                    }
                    while (protoReader.TryReadFieldHeader(num));
                    conveyorBeltMessageList = conveyorBeltMessageList == conveyorBelts ? null : conveyorBelts;
                    if (conveyorBeltMessageList != null)
                        appLevelMessage.conveyorBelts = conveyorBeltMessageList;
                    continue;
                }
                if (key == 9)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // Chain locks use the same repeated-message pattern, and the list is assigned
                    // only if it did not exist before.
                    List<ChainLockMessage> chainLocks = appLevelMessage.chainLocks;
                    List<ChainLockMessage> chainLockMessageList = chainLocks;
                    if (chainLocks == null)
                        chainLocks = new List<ChainLockMessage>();
                    num = protoReader.FieldNumber;
                    do
                    {
                        item = ProtoReader.StartSubItem(protoReader);
                        ChainLockMessage chainLockMessage = Read((ChainLockMessage)null, protoReader);
                        ProtoReader.EndSubItem(item, protoReader);
                        chainLocks.Add(chainLockMessage);
                    }
                    while (protoReader.TryReadFieldHeader(num));
                    chainLockMessageList = chainLockMessageList == chainLocks ? null : chainLocks;
                    if (chainLockMessageList != null)
                        appLevelMessage.chainLocks = chainLockMessageList;
                    continue;
                }
                // There is no branch for field number 10, so a field 10 falls through to SkipField
                // like any other unrecognised number.
                if (key == 11)
                {
                    if (appLevelMessage == null)
                    {
                        AppLevelMessage instance = new AppLevelMessage();
                        ProtoReader.NoteObject(instance, protoReader);
                        appLevelMessage = instance;
                    }
                    // Splitter attributes merge into the existing nested message, and a null
                    // result keeps the previous value.
                    SplitterAttributeMessage splitterAttributes = appLevelMessage.splitterAttributes;
                    item = ProtoReader.StartSubItem(protoReader);
                    SplitterAttributeMessage attributeMessage = Read(splitterAttributes, protoReader);
                    ProtoReader.EndSubItem(item, protoReader);
                    if (attributeMessage != null)
                        appLevelMessage.splitterAttributes = attributeMessage;
                    continue;
                }
                // An unknown field still forces the instance into existence before it is skipped,
                // so a message with only unrecognised fields yields an empty AppLevelMessage.
                if (appLevelMessage == null)
                {
                    AppLevelMessage instance = new AppLevelMessage();
                    ProtoReader.NoteObject(instance, protoReader);
                    appLevelMessage = instance;
                }
                // SkipField uses the header's wire type to step over the value, so the unknown
                // data is discarded and the loop continues at the next header.
                protoReader.SkipField();
            }
            // The instance can only still be null here when the message had no fields at all, such
            // as a zero-length sub-item. Creating it here keeps the result non-null.
            if (appLevelMessage == null)
            {
                AppLevelMessage instance = new AppLevelMessage();
                ProtoReader.NoteObject(instance, protoReader);
                appLevelMessage = instance;
            }
            return appLevelMessage;
        }

        /// <summary>
        /// The instance must not be null because GetType is called on it, and any subclass makes
        /// ThrowUnexpectedSubtype throw. Only field 1 exists: a null levelProgress returns before
        /// anything is written, which produces an empty message that the matching Read turns into
        /// an instance with no levelProgress.
        /// </summary>
        private static void Write(AppLevelProgressMessage instance, ProtoWriter protoWriter)
        {
            if (instance.GetType() != typeof(AppLevelProgressMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(AppLevelProgressMessage), instance.GetType());
            LevelProgressMessage levelProgress = instance.levelProgress;
            if (levelProgress == null)
                return;
            // The order must be header, then StartSubItem, then the nested Write, then EndSubItem.
            // The length-delimited header announces a sub-message, and EndSubItem completes its
            // length once the nested bytes are known.
            ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
            SubItemToken token = ProtoWriter.StartSubItem(levelProgress, protoWriter);
            Write(levelProgress, protoWriter);
            ProtoWriter.EndSubItem(token, protoWriter);
        }

        /// <summary>
        /// Only field 1 is recognised. Any other number creates the instance and is skipped, and
        /// the instance is created at the end if the message was empty.
        /// </summary>
        private static AppLevelProgressMessage Read(AppLevelProgressMessage instance, ProtoReader protoReader)
        {
            int key;
            while ((key = protoReader.ReadFieldHeader()) > 0)
            {
                if (key != 1)
                {
                    if (instance == null)
                    {
                        AppLevelProgressMessage instance1 = new AppLevelProgressMessage();
                        ProtoReader.NoteObject(instance1, protoReader);
                        instance = instance1;
                    }
                    protoReader.SkipField();
                }
                else
                {
                    if (instance == null)
                    {
                        AppLevelProgressMessage instance1 = new AppLevelProgressMessage();
                        ProtoReader.NoteObject(instance1, protoReader);
                        instance = instance1;
                    }
                    // The existing levelProgress is passed so that repeated field-1 entries merge
                    // into one LevelProgressMessage.
                    LevelProgressMessage levelProgress = instance.levelProgress;
                    SubItemToken token = ProtoReader.StartSubItem(protoReader);
                    LevelProgressMessage progressMessage = Read(levelProgress, protoReader);
                    ProtoReader.EndSubItem(token, protoReader);
                    LevelProgressMessage progressMessage1 = progressMessage;
                    // On a null result, continue simply skips the assignment and keeps the
                    // previous levelProgress.
                    if (progressMessage1 == null)
                        continue;
                    instance.levelProgress = progressMessage1;
                }
            }
            if (instance == null)
            {
                AppLevelProgressMessage instance1 = new AppLevelProgressMessage();
                ProtoReader.NoteObject(instance1, protoReader);
                instance = instance1;
            }
            return instance;
        }

        /// <summary>
        /// The same exact-type check applies, and instance must be non-null. Fields 1 to 11 are
        /// written in order. The integer fields are always emitted even when zero, while the nested
        /// message and the strings are emitted only when non-null, so the reader sees no entry for
        /// a null string.
        /// </summary>
        private static void Write(AppLimitedTimeEventTaskMessage instance, ProtoWriter protoWriter)
        {
            if (instance.GetType() != typeof(AppLimitedTimeEventTaskMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(AppLimitedTimeEventTaskMessage), instance.GetType());
            LimitedTimeEventTaskMessage timeEventTaskMessage = instance.taskMessage;
            if (timeEventTaskMessage != null)
            {
                // The nested task message is written as a length-delimited sub-item, following the
                // same header, start, write, end sequence as the other nested fields.
                ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
                SubItemToken token = ProtoWriter.StartSubItem(timeEventTaskMessage, protoWriter);
                Write(timeEventTaskMessage, protoWriter);
                ProtoWriter.EndSubItem(token, protoWriter);
            }
            int num1 = instance.regionId;
            // regionId is written unconditionally, so a value of 0 still appears on the wire and
            // the reader sets it explicitly.
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
            ProtoWriter.WriteInt32(num1, protoWriter);
            string prefabName = instance.prefabName;
            // A null string is left out entirely, while an empty string is still written with a
            // zero length.
            if (prefabName != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, protoWriter);
                ProtoWriter.WriteString(prefabName, protoWriter);
            }
            int num2 = instance.taskType;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, protoWriter);
            ProtoWriter.WriteInt32(num2, protoWriter);
            string regionName = instance.regionName;
            if (regionName != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, protoWriter);
                ProtoWriter.WriteString(regionName, protoWriter);
            }
            string packageName = instance.packageName;
            if (packageName != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, protoWriter);
                ProtoWriter.WriteString(packageName, protoWriter);
            }
            int num3 = instance.displayRegionId;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, protoWriter);
            ProtoWriter.WriteInt32(num3, protoWriter);
            // globalEventType and globalEventGoalType are always written as varints, like regionId
            // and taskType.
            int num4 = instance.globalEventType;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, protoWriter);
            ProtoWriter.WriteInt32(num4, protoWriter);
            int num5 = instance.globalEventGoalType;
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, protoWriter);
            ProtoWriter.WriteInt32(num5, protoWriter);
            // The array is written unpacked: every element gets its own field-10 header, so [4, 9]
            // becomes two separate field-10 entries. A null or empty array writes nothing.
            int[] levelIds = instance.blackListedLevelIds;
            if (levelIds != null)
            {
                for (int index = 0; index < levelIds.Length; ++index)
                {
                    int num6 = levelIds[index];
                    ProtoWriter.WriteFieldHeader(10, WireType.Variant, protoWriter);
                    ProtoWriter.WriteInt32(num6, protoWriter);
                }
            }
            int[] pointMultiplierTiers = instance.pointMultiplierTiers;
            // Field 11 is the last one, so returning on null simply ends the method, and an empty
            // array also writes nothing.
            if (pointMultiplierTiers == null)
                return;
            // Each multiplier tier is written as its own field-11 varint entry, in array order.
            foreach (int num6 in pointMultiplierTiers)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, protoWriter);
                ProtoWriter.WriteInt32(num6, protoWriter);
            }
        }

        /// <summary>
        /// The nested else-chain tests field numbers 1 to 11 in turn, and anything else is skipped.
        /// Every branch creates and registers the instance first, so the result is never null even
        /// for an empty message.
        /// </summary>
        private static AppLimitedTimeEventTaskMessage Read(AppLimitedTimeEventTaskMessage appLimitedTimeEventTaskMessage, ProtoReader protoReader)
        {
          int key;
          while ((key = protoReader.ReadFieldHeader()) > 0)
          {
            SubItemToken token;
            LimitedTimeEventTaskMessage timeEventTaskMessage1;
            if (key != 1)
            {
              int num;
              if (key != 2)
              {
                string str;
                if (key != 3)
                {
                  if (key != 4)
                  {
                    if (key != 5)
                    {
                      if (key != 6)
                      {
                        if (key != 7)
                        {
                          if (key != 8)
                          {
                            if (key != 9)
                            {
                              int[] numArray;
                              List<int> intList;
                              if (key != 10)
                              {
                                if (key != 11)
                                {
                                  if (appLimitedTimeEventTaskMessage == null)
                                  {
                                    AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                                    ProtoReader.NoteObject(instance, protoReader);
                                    appLimitedTimeEventTaskMessage = instance;
                                  }
                                  protoReader.SkipField();
                                }
                                else
                                {
                                  if (appLimitedTimeEventTaskMessage == null)
                                  {
                                    AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                                    ProtoReader.NoteObject(instance, protoReader);
                                    appLimitedTimeEventTaskMessage = instance;
                                  }
                                  // The current array is captured before reading so the new values
                                  // can be appended after it rather than replacing it.
                                  numArray = appLimitedTimeEventTaskMessage.pointMultiplierTiers;
                                  // A fresh list collects only the values from this occurrence,
                                  // whether they arrive packed or as a run of unpacked entries.
                                  intList = new List<int>();
                                  if (protoReader.WireType != WireType.String)
                                  {
                                    num = protoReader.FieldNumber;
                                    do
                                    {
                                      intList.Add(protoReader.ReadInt32());
                                    }
                                    while (protoReader.TryReadFieldHeader(num));
                                  }
                                  else
                                  {
                                    token = ProtoReader.StartSubItem(protoReader);
                                    while (ProtoReader.HasSubValue(WireType.Variant, protoReader))
                                      intList.Add(protoReader.ReadInt32());
                                    ProtoReader.EndSubItem(token, protoReader);
                                  }
                                  // The combined length is the old length (0 when the array is
                                  // null) plus the number of new values.
                                  int[] destinationArray = numArray;
                                  int num1;
                                  if (numArray != null)
                                    num1 = destinationArray.Length;
                                  else
                                    num1 = 0;
                                  num = num1;
                                  // The old values are copied to the front and the new ones after
                                  // them. For example, an existing [2, 3] with a read of [5] gives
                                  // num 2, a length-3 array, and [2, 3, 5]. With a null existing
                                  // array num is 0, the first copy is skipped, and the result
                                  // holds only the new values.
                                  int[] array = new int[num1 + intList.Count];
                                  if (num != 0)
                                    numArray.CopyTo(array, 0);
                                  intList.CopyTo(array, num);
                                  int[] intArray = array;
                                  if (intArray != null)
                                    appLimitedTimeEventTaskMessage.pointMultiplierTiers = intArray;
                                }
                              }
                              else
                              {
                                if (appLimitedTimeEventTaskMessage == null)
                                {
                                  AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                                  ProtoReader.NoteObject(instance, protoReader);
                                  appLimitedTimeEventTaskMessage = instance;
                                }
                                // blackListedLevelIds uses the same read-then-concatenate logic as
                                // pointMultiplierTiers, so entries split across separate field-10
                                // occurrences accumulate in arrival order.
                                numArray = appLimitedTimeEventTaskMessage.blackListedLevelIds;
                                intList = new List<int>();
                                if (protoReader.WireType != WireType.String)
                                {
                                  // In unpacked form the run continues only while the following
                                  // headers are also field 10, and later field-10 entries come
                                  // back through the outer loop and are appended again.
                                  num = protoReader.FieldNumber;
                                  do
                                  {
                                    intList.Add(protoReader.ReadInt32());
                                  }
                                  while (protoReader.TryReadFieldHeader(num));
                                }
                                else
                                {
                                  token = ProtoReader.StartSubItem(protoReader);
                                  while (ProtoReader.HasSubValue(WireType.Variant, protoReader))
                                    intList.Add(protoReader.ReadInt32());
                                  ProtoReader.EndSubItem(token, protoReader);
                                }
                                int[] destinationArray = numArray;
                                int num1;
                                if (numArray != null)
                                  num1 = destinationArray.Length;
                                else
                                  num1 = 0;
                                num = num1;
                                int[] array = new int[num1 + intList.Count];
                                if (num != 0)
                                  numArray.CopyTo(array, 0);
                                intList.CopyTo(array, num);
                                int[] intArray = array;
                                if (intArray != null)
                                  appLimitedTimeEventTaskMessage.blackListedLevelIds = intArray;
                              }
                            }
                            else
                            {
                              if (appLimitedTimeEventTaskMessage == null)
                              {
                                AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                                ProtoReader.NoteObject(instance, protoReader);
                                appLimitedTimeEventTaskMessage = instance;
                              }
                              // The integer fields are last-wins: a repeated field 9 keeps only
                              // its final value.
                              num = protoReader.ReadInt32();
                              appLimitedTimeEventTaskMessage.globalEventGoalType = num;
                            }
                          }
                          else
                          {
                            if (appLimitedTimeEventTaskMessage == null)
                            {
                              AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                              ProtoReader.NoteObject(instance, protoReader);
                              appLimitedTimeEventTaskMessage = instance;
                            }
                            num = protoReader.ReadInt32();
                            appLimitedTimeEventTaskMessage.globalEventType = num;
                          }
                        }
                        else
                        {
                          if (appLimitedTimeEventTaskMessage == null)
                          {
                            AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                            ProtoReader.NoteObject(instance, protoReader);
                            appLimitedTimeEventTaskMessage = instance;
                          }
                          num = protoReader.ReadInt32();
                          appLimitedTimeEventTaskMessage.displayRegionId = num;
                        }
                      }
                      else
                      {
                        if (appLimitedTimeEventTaskMessage == null)
                        {
                          AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                          ProtoReader.NoteObject(instance, protoReader);
                          appLimitedTimeEventTaskMessage = instance;
                        }
                        // Strings are assigned only when non-null, so a null from ReadString keeps
                        // the previous value, and a repeated string field keeps the last one read.
                        str = protoReader.ReadString();
                        if (str != null)
                          appLimitedTimeEventTaskMessage.packageName = str;
                      }
                    }
                    else
                    {
                        if (appLimitedTimeEventTaskMessage == null)
                        {
                            AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                            ProtoReader.NoteObject(instance, protoReader);
                            appLimitedTimeEventTaskMessage = instance;
                        }
                        str = protoReader.ReadString();
                        if (str != null)
                            appLimitedTimeEventTaskMessage.regionName = str;
                    }
                  }
                  else
                  {
                    if (appLimitedTimeEventTaskMessage == null)
                    {
                      AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                      ProtoReader.NoteObject(instance, protoReader);
                      appLimitedTimeEventTaskMessage = instance;
                    }
                    num = protoReader.ReadInt32();
                    // taskType is read as a plain Int32 and overwrites any earlier value.
                    appLimitedTimeEventTaskMessage.taskType = num;
                  }
                }
                else
                {
                  if (appLimitedTimeEventTaskMessage == null)
                  {
                    AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                    ProtoReader.NoteObject(instance, protoReader);
                    appLimitedTimeEventTaskMessage = instance;
                  }
                  str = protoReader.ReadString();
                  if (str != null)
                    appLimitedTimeEventTaskMessage.prefabName = str;
                }
              }
              else
              {
                if (appLimitedTimeEventTaskMessage == null)
                {
                  AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                  ProtoReader.NoteObject(instance, protoReader);
                  appLimitedTimeEventTaskMessage = instance;
                }
                num = protoReader.ReadInt32();
                // regionId is assigned directly, so a wire value of 0 replaces a non-zero value
                // already on a passed-in instance.
                appLimitedTimeEventTaskMessage.regionId = num;
              }
            }
            else
            {
              if (appLimitedTimeEventTaskMessage == null)
              {
                AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
                ProtoReader.NoteObject(instance, protoReader);
                appLimitedTimeEventTaskMessage = instance;
              }
              token = ProtoReader.StartSubItem(protoReader);
              // The existing taskMessage is passed in so repeated field-1 entries merge into one
              // LimitedTimeEventTaskMessage, with StartSubItem bounding the nested read to this
              // entry's bytes.
              timeEventTaskMessage1 = Read(appLimitedTimeEventTaskMessage.taskMessage, protoReader);
              ProtoReader.EndSubItem(token, protoReader);
              LimitedTimeEventTaskMessage timeEventTaskMessage2 = timeEventTaskMessage1;
              if (timeEventTaskMessage2 != null)
                appLimitedTimeEventTaskMessage.taskMessage = timeEventTaskMessage2;
            }
          }
          // The instance is only null here when no header was read at all, as with an empty
          // sub-message.
          if (appLimitedTimeEventTaskMessage == null)
          {
            AppLimitedTimeEventTaskMessage instance = new AppLimitedTimeEventTaskMessage();
            ProtoReader.NoteObject(instance, protoReader);
            appLimitedTimeEventTaskMessage = instance;
          }
          return appLimitedTimeEventTaskMessage;
        }

        /// <summary>
        /// Only the primary property is serialised. With a null primary the method returns after
        /// the type check, leaving a zero-length message whose Read result has no primary.
        /// </summary>
        private static void Write(AppTileMessage instance, ProtoWriter protoWriter)
        {
            if (instance.GetType() != typeof(AppTileMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(AppTileMessage), instance.GetType());
            TilePrimaryPropertyMessage primary = instance.primary;
            if (primary == null)
                return;
            ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
            SubItemToken token = ProtoWriter.StartSubItem(primary, protoWriter);
            Write(primary, protoWriter);
            ProtoWriter.EndSubItem(token, protoWriter);
        }

        /// <summary>
        /// Field 1 merges into the existing primary, and every other field number is skipped after
        /// the instance is created.
        /// </summary>
        private static AppTileMessage Read(AppTileMessage instance, ProtoReader protoReader)
        {
            int key;
            while ((key = protoReader.ReadFieldHeader()) > 0)
            {
                if (key != 1)
                {
                    if (instance == null)
                    {
                      AppTileMessage instance1 = new AppTileMessage();
                        ProtoReader.NoteObject(instance1, protoReader);
                        instance = instance1;
                    }
                    protoReader.SkipField();
                }
                else
                {
                    if (instance == null)
                    {
                      AppTileMessage instance1 = new AppTileMessage();
                        ProtoReader.NoteObject(instance1, protoReader);
                        instance = instance1;
                    }
                    // Handing the current primary to the nested Read lets multiple field-1 entries
                    // combine into one TilePrimaryPropertyMessage.
                    TilePrimaryPropertyMessage primary1 = instance.primary;
                    SubItemToken token = ProtoReader.StartSubItem(protoReader);
                    TilePrimaryPropertyMessage propertyMessage = Read(primary1, protoReader);
                    ProtoReader.EndSubItem(token, protoReader);
                    TilePrimaryPropertyMessage propertyMessage1 = propertyMessage;
                    // A null nested result leaves the existing primary in place, because continue
                    // skips the assignment.
                    if (propertyMessage1 == null)
                        continue;
                    instance.primary = propertyMessage1;
                }
            }
            // This final check covers an input with no fields, so callers always get an
            // AppTileMessage back.
            if (instance == null)
            {
              AppTileMessage instance1 = new AppTileMessage();
                ProtoReader.NoteObject(instance1, protoReader);
                instance = instance1;
            }
            return instance;
        }

        /// <summary>
        /// Fields 1 and 4 are nested messages and are written only when non-null. The type and the
        /// four booleans are always written as varints, so false and the zero type value appear
        /// explicitly on the wire.
        /// </summary>
        private static void Write(AppTileSlotMessage instance, ProtoWriter protoWriter)
        {
            if (instance.GetType() != typeof(AppTileSlotMessage))
                TypeModel.ThrowUnexpectedSubtype(typeof(AppTileSlotMessage), instance.GetType());
            TileSlotMessage tileSlot = instance.tileSlot;
            if (tileSlot != null)
            {
                // The tile slot goes through the usual header, StartSubItem, nested Write,
                // EndSubItem sequence so its length prefix is correct.
                ProtoWriter.WriteFieldHeader(1, WireType.String, protoWriter);
                SubItemToken token = ProtoWriter.StartSubItem(tileSlot, protoWriter);
                Write(tileSlot, protoWriter);
                ProtoWriter.EndSubItem(token, protoWriter);
            }
            // The type is written as its underlying integer value under field 2.
            int num = (int)instance.type;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, protoWriter);
            ProtoWriter.WriteInt32(num, protoWriter);
            bool dontFill = instance.dontFill;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, protoWriter);
            // WriteBoolean encodes the flag as a varint 0 or 1, and it is written even when false.
            ProtoWriter.WriteBoolean(dontFill, protoWriter);
            TileSlotPropertiesMessage properties = instance.properties;
            if (properties != null)
            {
                // Properties are a length-delimited sub-message under field 4, and they are
                // skipped entirely when null.
                ProtoWriter.WriteFieldHeader(4, WireType.String, protoWriter);
                SubItemToken token = ProtoWriter.StartSubItem(properties, protoWriter);
                Write(properties, protoWriter);
                ProtoWriter.EndSubItem(token, protoWriter);
            }
            bool noBossToss = instance.noBossToss;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, protoWriter);
            ProtoWriter.WriteBoolean(noBossToss, protoWriter);
            bool deprioritizeFirework = instance.deprioritizeFirework;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, protoWriter);
            ProtoWriter.WriteBoolean(deprioritizeFirework, protoWriter);
            bool noSplitter = instance.noSplitter;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, protoWriter);
            // noSplitter is the last field, written under number 7 after noBossToss and
            // deprioritizeFirework, so fields stay in ascending order.
            ProtoWriter.WriteBoolean(noSplitter, protoWriter);
        }
    }
}
