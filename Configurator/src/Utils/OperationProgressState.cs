using System;

namespace Configurator.Utils
{
    /// <summary>
    /// Operation progress state.
    /// </summary>
    public class OperationProgressState
    {
        /// <summary>
        /// State type.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// Operation started, no progress yet.
            /// </summary>
            Initialized,
            /// <summary>
            /// Process report.
            /// </summary>
            InProcess,
            /// <summary>
            /// Error occured.
            /// </summary>
            Error,
            /// <summary>
            /// Operation successfully complted.
            /// </summary>
            Completed
        }
        /// <summary>
        /// The operation state. If operation raises an error then this value
        /// must be Error (<see cref="State.Error"/>). If completes a successfully work
        /// then this value is equal to Completed (<see cref="State.Completed"/>).
        /// Intermediation message must always have InProcess state (<see cref="State.InProcess"/>).
        /// </summary>
        public readonly State StateType; // Type of the stage.
        /// <summary>
        /// Progress value [0; 1].
        /// </summary>
        public readonly double ProgressValue; // Progress value [0; 1].
        /// <summary>
        /// The exception object with an error description.
        /// </summary>
        public readonly Exception ErrorException; // Exception
        /// <summary>
        /// The operation result object when the operation successfully complted.
        /// </summary>
        public readonly object Result; // The operation result object.

        /// <summary>
        /// Private; instances come only from the three factory methods, which fix the state and
        /// progress value together.
        /// </summary>
        OperationProgressState(State stateType, double progressValue, Exception errorException, object result)
        {
            // The bounds are inclusive: 0 and 1 are accepted, so the message's "(0; 1)" means [0;
            // 1]. NaN fails both comparisons and is accepted.
            if (progressValue < 0 || progressValue > 1)
                throw new ArgumentOutOfRangeException("progressValue", "Progress Value must be in range (0; 1).");

            StateType = stateType;
            ProgressValue = progressValue;
            ErrorException = errorException;
            Result = result;
        }
        /// <summary>
        /// Creates a progress message.
        /// </summary>
        public static OperationProgressState InProcess(double progressValue)
        {
            return new OperationProgressState(State.InProcess, progressValue, null, null);
        }
        /// <summary>
        /// Creates a error notification message.
        /// </summary>
        public static OperationProgressState Error(Exception errorException)
        {
            // An error always reports progress 0 and no result.
            return new OperationProgressState(State.Error, 0, errorException, null);
        }
        /// <summary>
        /// Creates a operation complete message.
        /// </summary>
        public static OperationProgressState Completed(object result)
        {
            // Completion always reports progress 1.
            return new OperationProgressState(State.Completed, 1, null, result);
        }
    }
}
