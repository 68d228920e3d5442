namespace L9Analysis {
	/// <summary>
	/// Kind of the cycle block.
	/// </summary>
	public enum CycleBlockKind {
		/// <summary>
		/// Keyword is the default value (0) of this enum.
		/// </summary>
		Keyword = 0,
		Slash = 1,
		SingleOperator = 2,
	}
}
