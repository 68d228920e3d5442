namespace L9Analysis {
	/// <summary>
	/// Operator: a construction that makes a statement of its own.
	/// </summary>
	public interface IOperator: IL9Construction {
	}
}
