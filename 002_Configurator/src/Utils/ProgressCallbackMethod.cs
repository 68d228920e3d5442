namespace Configurator.Utils
{
	/// <summary>
	/// Receives progress updates during a long operation.
	/// </summary>
	public delegate void ProgressCallbackMethod(OperationProgressState state);
}
