using System;
using UnityEngine;

/// <summary>
/// Editor hint: the field is shown in the inspector but cannot be edited there.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ReadOnlyAttribute : PropertyAttribute
{
}
