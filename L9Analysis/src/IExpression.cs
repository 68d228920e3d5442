namespace L9Analysis {
	/// <summary>
	/// Expression: a construction that gives a value.
	/// </summary>
	public interface IExpression: IL9Construction {
	}
}
