/*
 * Protobuf progress record for one quest that stores per-task values as parallel arrays and serves
 * them through lazily built dictionaries. The first getter or setter call copies
 * taskIds/taskProgress, or customTargetTaskIds/customTargetTaskValues, into a dictionary keyed by
 * the id array's entries; later calls use only the dictionary. SetProgressForTaskIndex writes only
 * to the dictionary, so the arrays, and thus what is serialized, stay as they were.
 */
using Belsavel.Core.Protobuf;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Belsavel.Core.GameContext
{
  [Serializable, ProtoContract]
  public class QuestProgressMessage : ProtobufMessage
  {
    public QuestProgressMessage() {}

    [ProtoMember(1)]
    private int[] taskIds;

    [ProtoMember(2)]
    private float[] taskProgressDeprecated;

    [ProtoMember(3)]
    public List<int> skippedTaskIds;

    [ProtoMember(4)]
    private int[] customTargetTaskIds;

    [ProtoMember(5)]
    private int[] customTargetTaskValues;

    [ProtoMember(6)]
    public long startTime;

    [ProtoMember(7)]
    public bool isComplete;

    [ProtoMember(8)]
    public bool isExpired;

    [ProtoMember(9)]
    private double[] taskProgress;

    // non-proto variables that get used as lookup values for the above arrays
    private Dictionary<int, double> _progressDictionary = null;
    /// <summary>
    /// Built once from the arrays and never written afterwards, since no setter exists for custom
    /// targets.
    /// </summary>
    private Dictionary<int, double> _customTargetsDictionary = null;

    public void SetProgressForTaskIndex(int taskIndex, double progress)
    {
      SetupProgressDictionaryIfNeeded();
      _progressDictionary[taskIndex] = progress;
    }

    public double GetProgressForTaskIndex(int taskIndex)
    {
      SetupProgressDictionaryIfNeeded();

      // Unknown keys give 0.0 instead of throwing, e.g. an id absent from taskIds reads as no
      // progress.
      if ( _progressDictionary.ContainsKey(taskIndex) ) {
        return _progressDictionary[taskIndex];
      } else {
        return 0.0;
      }
    }

    private void SetupProgressDictionaryIfNeeded()
    {
      if ( _progressDictionary == null ) {
        _progressDictionary = new Dictionary<int, double>();

        if ( taskIds != null ) {
          for ( int i = 0; i < taskIds.Length; ++i ) {
            // Pairs entries by position, taskIds[i] with taskProgress[i]; a repeated id keeps the
            // last value, and a shorter or null taskProgress throws here.
            _progressDictionary[taskIds[i]] = taskProgress[i];
          }
        }
      }
    }

    public double GetCustomTargetForTaskIndex(int taskIndex)
    {
      SetupCustomTargetDictionaryIfNeeded();

      if ( _customTargetsDictionary.ContainsKey(taskIndex) ) {
        return _customTargetsDictionary[taskIndex];
      } else {
        return 0;
      }
    }

    private void SetupCustomTargetDictionaryIfNeeded()
    {
      if ( _customTargetsDictionary == null ) {
        _customTargetsDictionary = new Dictionary<int, double>();
        
        if ( customTargetTaskIds != null ) {
          for ( int i = 0; i < customTargetTaskIds.Length; ++i ) {
            // Values are ints widened to double, so a stored 5 comes back as 5.0.
            _customTargetsDictionary[customTargetTaskIds[i]] = customTargetTaskValues[i];
          }
        }
      }
    }
  };
}
