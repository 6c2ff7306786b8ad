/*
 * Game-context model that looks up loot pools by drop key. The indexer throws on an unknown key,
 * while LoadByDropKey returns null instead.
 */
using Belsavel.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace Belsavel.Loot
{
[Serializable]
[ProtoContract]
public class LootPoolList : GameContextModel<LootPoolDictionaryMessage, LootPoolList>
{
	public LootPoolMessage this[string dropKey]
	{
		get { return Data.data[dropKey]; }
	}

	public bool ContainsKey( string dropKey )
	{
		return Data.data.ContainsKey(dropKey);
	}
	
	public LootPoolMessage LoadByDropKey( string dropKey )
	{
		if ( !Data.data.ContainsKey(dropKey) )
		{
			return null;
		}
		return this[dropKey];
	}
	
	/// <summary>
	/// Returns the live values view of the underlying dictionary, not a snapshot.
	/// </summary>
	public ICollection LootPools
	{
		get { return Data.data.Values; }
	}
}
}
