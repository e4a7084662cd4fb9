using ElleLix.Diagnostics;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

namespace ElleLix.Visualization.Graphics.MAContractsLib
{
    /// <summary>
    /// The runtime object extensions.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Log message and exception to SMC with STT.
        /// </summary>
        /// <param name="exception">Type: System.Exception. The exception to be logged.</param>
        /// <param name="callerName">Type: System.String. The method or class name to locate where the exception comes from.</param>
        /// <param name="isRaiseAsInfo">Type: System.Boolean. The flag to indicate it is info event or not.</param>
        /// <param name="isRaiseAsWarning">Type: System.Boolean. The flag to indicate it is warning event or not.</param>
        /// <param name="isRaiseAsError">Type: System.Boolean. The flag to indicate it is error event or not.</param>
        /// <remarks>
        /// Write to SMC with STT in case you want to repo issue on Customer's pc.</remarks>
        public static void LogToSmc(
            this Exception exception,
            [CallerMemberName] string callerName = "",
            bool isRaiseAsInfo = false,
            bool isRaiseAsWarning = false,
            bool isRaiseAsError = false)
        {
#pragma warning disable SA1118
            // Level priority is error, then warning, then info, then trace. Only error and warning
            // pass the exception along.
            string msg = "Method or property: " + callerName + " caught exception: " + exception.Message;
            if (isRaiseAsError)
            {
#pragma warning restore SA1118
                Logger.LogError(
                    () => msg,
                    exception);
            }
            else if (isRaiseAsWarning)
            {
                Logger.LogWarning(
                    () => msg,
                    exception);
            }
            else if (isRaiseAsInfo)
            {
                Logger.LogInfo(
                    () => msg);
            }
            else
            {
                Logger.LogTrace(() => msg);
            }

            // The stack trace is always logged at trace level, in addition to the message.
            Logger.LogTrace(
                () => exception.StackTrace,
                exception);
        }

        /// <summary>
        /// Determines whether the specified task completed successfully.
        /// </summary>
        /// <param name="task">Type: Task. The task to be checked.</param>
        /// <returns>
        /// Type: System.Boolean. True indicates task is not null, completed and neither faulted nor canceled.
        /// </returns>
        public static bool IsGood(this Task task)
        {
            // IsCompleted is also true for faulted and cancelled tasks, hence the extra checks.
            return task != null && task.IsCompleted && task.Exception == null && !task.IsCanceled && !task.IsFaulted;
        }

        /// <summary>
        /// The GetResult method.
        /// </summary>
        /// <typeparam name="T">
        /// Type: Task.
        /// </typeparam>
        /// <param name="task">The task.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Type: Object.
        /// Object.
        /// </returns>
        public static T GetResult<T>(this Task<T> task, T defaultValue)
        {
            // Reading Result blocks until the task finishes and rethrows an AggregateException if
            // it faulted or was cancelled; that exception is not caught here. For value types
            // Result is never null, so defaultValue is returned only for a null task.
            if (task == null || task.Result == null || task.Result == null)
            {
                return defaultValue;
            }

            return task.Result;
        }

        /// <summary>
        /// The GetResult method.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <returns>Type: bool. Object.</returns>
        public static bool GetResult(this Task<bool> task)
        {
            // False for a null task, otherwise the task's own result.
            return task.GetResult<bool>(false);
        }

        /// <summary>
        /// Serializes the object to byte[].
        /// </summary>
        /// <param name="value">Type: System.Object. The value to be serialized.</param>
        /// <returns>Type:System.Byte[]. Serialized byte array.</returns>
        public static byte[] SerializeBytes(this object value)
        {
            if (value == null)
            {
                return null;
            }

            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    // BinaryFormatter needs every object in the graph to be marked serializable. A
                    // failure is logged and yields null, the same value a null input gives.
                    BinaryFormatter bfor = new BinaryFormatter();
                    bfor.Serialize(ms, value);
                    return ms.ToArray();
                }
                catch (Exception excp)
                {
                    Logger.LogWarning(
                        () =>
                        "[Serialization] Type: " + value.GetType().FullName + " cannot be serialized. Message: " + excp.Message
                        , null);
                    excp.LogToSmc();

                    return null;
                }
            }
        }

        /// <summary>
        /// Deserializes byte[] to object.
        /// </summary>
        /// <param name="bytes">Type: System.Object. The value bytes.</param>
        /// <param name="callerName">Type: System.String. The name of the caller.</param>
        /// <returns>Type:System.Object. Deserialized byte array.</returns>
        public static object DeserializeBytes(this byte[] bytes, [CallerMemberName] string callerName = "")
        {
            if (bytes == null)
            {
                return null;
            }

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                try
                {
                    BinaryFormatter bfor = new BinaryFormatter();
                    // A deserialization failure is logged and yields null rather than throwing.
                    return bfor.Deserialize(ms);
                }
                catch (Exception excp)
                {
                    Logger.LogWarning(
                        () =>
                        "[Serialization] " + callerName
                        + " cannot be deserialized. Message: " + excp.Message
                        , null);
                    excp.LogToSmc();

                    return null;
                }
            }
        }

        /// <summary>
        /// Deserializes byte[] to object of type T.
        /// </summary>
        /// <typeparam name="T">Type: The expected result type.</typeparam>
        /// <param name="bytes">Type: System.Object. The value bytes.</param>
        /// <param name="callerName">Type: System.String. The name of the caller.</param>
        /// <returns>Type: T. Deserialized byte array.</returns>
        public static T DeserializeBytes<T>(this byte[] bytes, [CallerMemberName] string callerName = "")
        {
            if (bytes == null)
            {
                return default(T);
            }

            object result = DeserializeBytes(bytes, callerName);
            // A result of another type throws InvalidCastException here, and a null result gives
            // default(T).
            return result == null ? default(T) : (T)result;
        }
    }
}
