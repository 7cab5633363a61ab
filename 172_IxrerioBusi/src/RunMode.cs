namespace Ixrerio.Busi {
	/// <summary>
	/// Possible values for the automatic processing unless overridden by UseOnDemandPostings
	/// </summary>
	public enum RunMode {
		/// <summary>
		/// Run is 0, so a default RunMode means run.
		/// </summary>
		Run,
		RunSilent,
		DontRun
	}
}
