using System;
using System.Linq;

namespace Configurator.Utils
{
    /// <summary>
    /// The ProgressCallback delegate see <see cref="ProgressCallbackMethod"/>.
    /// </summary>
    /// <param name="progressState"></param>
    public delegate void ProgressCallbackMethod(OperationProgressState progressState);

    /// <summary>
    /// Progress callback. This object receives information from the progress
    /// of some long operations, such as files loading or executing.
    /// </summary>
    public class ProgressCallback
    {
        /// <summary>
        /// Never null-checked; a null method makes every send throw NullReferenceException.
        /// </summary>
        private ProgressCallbackMethod _callbackMethod;

        /// <summary>
        /// Creates a instance.
        /// </summary>
        /// <param name="callbackMethod"></param>
        public ProgressCallback(ProgressCallbackMethod callbackMethod)
        {
            _callbackMethod = callbackMethod;
        }

        /// <summary>
        /// Cast to delegate.
        /// </summary>
        /// <param name="callback"></param>
        public static implicit operator Action<OperationProgressState>(ProgressCallback callback)
        {
            // Wraps the stored delegate's Invoke in a new Action, so the Action and the stored
            // delegate are different objects.
            return callback._callbackMethod.Invoke;
        }

        /// <summary>
        /// Cast to ProgressCallback.
        /// </summary>
        /// <param name="callbackMethod"></param>
        public static implicit operator ProgressCallback(Action<OperationProgressState> callbackMethod)
        {
            // Wraps the Action, so converting back and forth adds one delegate layer each time.
            return new ProgressCallback(callbackMethod.Invoke);
        }

        /// <summary>
        /// Cast to delegate.
        /// </summary>
        /// <param name="callback"></param>
        public static implicit operator ProgressCallbackMethod(ProgressCallback callback)
        {
            return callback._callbackMethod;
        }

        /// <summary>
        /// Cast to ProgressCallback.
        /// </summary>
        /// <param name="callbackMethod"></param>
        public static implicit operator ProgressCallback(ProgressCallbackMethod callbackMethod)
        {
            return new ProgressCallback(callbackMethod);
        }

        /// <summary>
        /// Passes the state through unchanged, letting callers send a prebuilt state.
        /// </summary>
        public void Call(OperationProgressState progressState)
        {
            _callbackMethod(progressState);
        }

        /// <summary>
        /// Sends a progress message.
        /// </summary>
        public void SendProgress(double progressValue)
        {
            // Throws ArgumentOutOfRangeException for values outside [0; 1] before the callback is
            // reached.
            _callbackMethod(OperationProgressState.InProcess(progressValue));
        }
        /// <summary>
        /// Sends an error message.
        /// </summary>
        public void SendError(Exception errorException)
        {
            _callbackMethod(OperationProgressState.Error(errorException));
        }
        /// <summary>
        /// Sends a operation complete message.
        /// </summary>
        public void SendResult(object result)
        {
            _callbackMethod(OperationProgressState.Completed(result));
        }
    }

    /// <summary>
    /// Progress callback extensions.
    /// </summary>
    public static class ProgressCallbackExtensions
    {
        /// <summary>
        /// Out of range exception safe version.
        /// </summary>
        public static void SafeSendProgress(this ProgressCallback progressCallback, double progressValue)
        {
            // The Safe variants only skip a null callback; an out-of-range progress value still
            // throws.
            if (progressCallback != null)
                progressCallback.SendProgress(progressValue);
        }
        /// <summary>
        /// Out of range exception safe version.
        /// </summary>
        public static void SafeSendError(this ProgressCallback progressCallback, Exception errorException)
        {
            if (progressCallback != null)
                progressCallback.SendError(errorException);
        }
        /// <summary>
        /// Out of range exception safe version.
        /// </summary>
        public static void SafeSendResult(this ProgressCallback progressCallback, object result)
        {
            if (progressCallback != null)
                progressCallback.SendResult(result);
        }
    }
}
