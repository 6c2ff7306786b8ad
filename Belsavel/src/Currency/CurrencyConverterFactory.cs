namespace Belsavel.Currency
{
	/// <summary>
	/// The converter can be swapped with SetFactory; passing null makes the next GetFactory fall
	/// back to the default CurrencyConverter.
	/// </summary>
	public static class CurrencyConverterFactory
	{
		static ICurrencyConverter _factoryInstance = null;

		/// <summary>
		/// The instance is created lazily and kept for later calls.
		/// </summary>
		public static ICurrencyConverter GetFactory()
		{
			if (_factoryInstance == null)
			{
				_factoryInstance = new CurrencyConverter();
			}
			return _factoryInstance;
		}

		public static void SetFactory(ICurrencyConverter factory)
		{
			_factoryInstance = factory;
		}
	}
}
