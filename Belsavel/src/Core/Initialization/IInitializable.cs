namespace Belsavel.Core.Initialization
{
    /// <summary>
    /// Marks this object as one that is initializable.  It starts off as 
    /// uninitialized, and once Initialize() has been called, it should have
    /// everything it needs to operate properly.  
    /// </summary>
    /// <remarks>
    /// If you are using the IProviderFactory to instantiate your 
    /// provider, then take a look at UsesInitializationStage and 
    /// InitializationStage.  You may not want to have to implement the
    /// latter on your own.
    /// </remarks>
    public interface IInitializable
    {
        /// <summary>
        /// Get an error message.  Return NULL or empty string
        /// if this object is not in an error state.
        /// </summary>
        string InitializeErrorMessage { get; }

        /// <summary>
        /// Getter to check whether the initialize call has failed.
        /// </summary>
        /// <value><c>true</c> if initialized failed; otherwise, <c>false</c>.</value>
        bool InitializedFailed { get; }

        /// <summary>
        /// Gets whether the provider has been initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
		/// Implementers must initialize themselves.
		/// </summary>
		void Initialize();


		/// <summary>
		/// Optional call that initializes an component well before login has been 
		/// finished (Where there is no tracking available yet);
		/// </summary>
		void InitializeBeforeLogin();
	}

}
