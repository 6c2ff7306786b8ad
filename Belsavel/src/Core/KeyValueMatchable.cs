namespace Belsavel.Core
{
	/// <summary>
	/// One named criterion value, such as ("QuestCriterionMessage.name", levelId), that a key/value
	/// matcher compares by key.
	/// </summary>
	public class KeyValueMatchable : IMatchable
	{
		public KeyValueMatchable(string key, object value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; private set; }

		public object Value { get; private set; }
	}
}
