namespace L9Analysis {
	/// <summary>
	/// Member access component.
	/// 
	/// Object.member
	/// </summary>
	public interface IMemberAccessComponent: IL9Construction {
		/// <summary>
		/// Name of the member accessed.
		/// </summary>
		/// <value>
		/// Name of the member.
		/// </value>
		string Name { get; }
	}
}
