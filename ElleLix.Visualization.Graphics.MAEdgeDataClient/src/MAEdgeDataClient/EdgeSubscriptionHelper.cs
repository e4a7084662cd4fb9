#nullable disable
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.MAModel;
using ElleLixServices.ASBContract;
using ElleLixServices.Contract;
using Asb.Base.V2;
using Asb.Runtime.V3;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ElleLix.Visualization.Graphics.MAEdgeDataClient
{
    public static class EdgeSubscriptionHelper
    {
        /// <summary>
        /// Graphics runtime assemblly name
        /// </summary>
        private const string MAModelAssemblyName = "ElleLix.Visualization.Graphics.MAModel";

        /// <summary>
        /// Type name of the graphics display container
        /// </summary>
        private const string MADisplayContainerTypeName = "ElleLix.Visualization.Graphics.MAModel.EdgeDisplayContainer";

        /// <summary>
        /// Graphics display key validation method name. This is defined internal in the assembly, hence it can only be access via reflection
        /// </summary>
        private const string ReferenceDataChangeMethodName = "ReferenceDataChange";

        /// <summary>
        /// minimum max publish queue size
        /// </summary>
        internal const long MinimumPublisQueueSize = 1000;

        /// <summary>
        /// Default publish queue size
        /// </summary>
        internal const long DefaultPublisQueueSize = 10000;

        /// <summary>
        /// List of ellelix errors which are to be considered as success
        /// </summary>
        private static readonly ElleLixError[] SuccessfulElleLixErrors = { ElleLixError.ASB_S_OK, ElleLixError.ASB_E_ALREADY_SUBSCRIBED };

        /// <summary>
        /// List of ellelix errors which are to be logged at info level
        /// </summary>
        private static readonly ElleLixError[] InfoLevelElleLixErrors = { ElleLixError.ASB_E_PARTIAL_SUCCESS };

        /// <summary>
        /// Reference to reference data change method. This is to be invoke to validate graphics display key.
        /// </summary>
        private static MethodInfo referenceDataChangeMethod;

        /// <summary>
        /// Gets the reference data change method
        /// </summary>
        public static MethodInfo ReferenceDataChangeMethod
        {
            get
            {
                try
                {
                    // The method is looked up only until it is found. A failed lookup leaves the
                    // field null, so every later access retries the load and logs again.
                    if (referenceDataChangeMethod == null)
                    {
                        // Try to load MAModel assembly.
                        Assembly assembly = AppDomain.CurrentDomain.Load(MAModelAssemblyName);
                        if (assembly == null)
                        {
                            MADiagnostics.LogWarning("Couldn't find assembly MAModel.");
                            // Returns null here because the cache is still empty on this path.
                            return referenceDataChangeMethod;
                        }

                        // Get graphics display container type
                        Type type = assembly.GetType(MADisplayContainerTypeName);
                        if (type == null)
                        {
                            MADiagnostics.LogWarning("Couldn't find type MADisplayContainer.");
                            return referenceDataChangeMethod;
                        }

                        // Get refrence data change function for reflection.
                        referenceDataChangeMethod = type.GetMethod(ReferenceDataChangeMethodName, new Type[] { typeof(ExpressionData) });
                    }

                    return referenceDataChangeMethod;
                }
                catch (Exception ex)
                {
                    // Any load or reflection failure is logged and turned into a null result
                    // rather than thrown to the caller.
                    MADiagnostics.LogError("[MAEdgeDataClient] Failed to call ReferenceDataChangeMethod. Message: " + ex.Message);
                    MADiagnostics.LogTrace(ex.StackTrace);
                    return referenceDataChangeMethod;
                }
            }
        }

        /// <summary>
        /// Converts the given AveXWError and result to ElleLixResult struct
        /// </summary>
        /// <param name="error">AVEX error</param>
        /// <returns>corresponding ElleLixResult</returns>
        public static ElleLixResult ToElleLixResult(ElleLixError error)
        {
            // ASB_E_ALREADY_SUBSCRIBED counts as success, so re-subscribing an item is not
            // reported as a failure.
            var isSuccess = SuccessfulElleLixErrors.Contains(error);
            // The second argument to MakeResult is 0 for success and 1 for anything else.
            var errorValue = (ushort)(isSuccess ? 0 : 1);
            var result = ElleLixResult.MakeResult(error, errorValue);
            if (isSuccess)
            {
                result.Success = true;
            }
            else
            {
                var stackTrace = new StackTrace();
                // Frame 1 is the direct caller of this method, so the log names whoever asked for
                // the conversion. Inlining by the JIT could make that frame a different method.
                var callingMethod = stackTrace.GetFrame(1);
                var message = string.Format(CultureInfo.InvariantCulture, "{0} error: {1}", callingMethod.GetMethod().Name, error);
                // Partial success is logged at info level; every other non-success error is logged
                // as a warning.
                if (InfoLevelElleLixErrors.Contains(error))
                {
                    MADiagnostics.LogInfo(message);
                }
                else
                {
                    MADiagnostics.LogWarning(message);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts an ElleLix error to ASBStatus structure
        /// </summary>
        /// <param name="error">input error</param>
        /// <returns>output status</returns>
        public static ASBStatus ToAsbStatus(ElleLixError error)
        {
            // The error code is narrowed to ushort, so any enum value above 65535 keeps only its
            // low 16 bits.
            ASBStatusElement[] elements = { new ASBStatusElement(ASBStatusType.Error, (ushort)error) };
            return ASBStatus.Create(elements);
        }

        /// <summary>
        /// Gets the write datatype
        /// </summary>
        /// <param name="dataType">ElleLix datatype</param>
        /// <returns>returns the write type</returns>
        public static IwsDataType GetWriteDataType(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.Int16:
                    return IwsDataType.Int16;
                case DataType.Int64:
                    return IwsDataType.Int64;
                case DataType.Float:
                // Both single and double precision map to Real. Types not listed, including
                // unsigned 16 and 64 bit, fall back to String.
                case DataType.Double:
                    return IwsDataType.Real;
                case DataType.Boolean:
                    return IwsDataType.Bool;
                case DataType.DateTime:
                    return IwsDataType.Time;
                case DataType.Int32:
                    return IwsDataType.Int32;
                case DataType.UInt32:
                    return IwsDataType.UInt32;
                default:
                    return IwsDataType.String;
            }
        }

        /// <summary>
        /// To status
        /// </summary>
        /// <param name="quality">the quality</param>
        /// <returns>the to status is returned</returns>
        public static ASBStatus ToStatus(int quality)
        {
            // The quality is cast to ushort without a check, so a negative or larger value wraps;
            // for example -1 becomes 65535.
            ASBStatusElement element = new ASBStatusElement(ASBStatusType.Error, (ushort)quality);
            return ASBStatus.Create(new[] { element });
        }

        /// <summary>
        /// Gets the value based on the number format of the control binding
        /// </summary>
        /// <param name="value">value as a string</param>
        /// <param name="type">iws type</param>
        /// <returns>returns value based on the number format</returns>
        public static Variant GetValue(string value, IwsDataType type)
        {
            Variant variant;
            switch (type)
            {
                case IwsDataType.Bool:
                    variant = Variant.Create(Convert.ToBoolean(value, CultureInfo.CurrentCulture));
                    break;

                case IwsDataType.Int16:
                case IwsDataType.Int32:
                    // Int16 is parsed as Int32, so values outside the 16 bit range are not
                    // rejected here. A null string yields 0, while bad text throws FormatException
                    // or OverflowException.
                    variant = Variant.Create(Convert.ToInt32(value, CultureInfo.CurrentCulture));
                    break;

                case IwsDataType.Int64:
                    variant = Variant.Create(Convert.ToInt64(value, CultureInfo.CurrentCulture));
                    break;

                case IwsDataType.UInt32:
                    variant = Variant.Create(Convert.ToUInt32(value, CultureInfo.CurrentCulture));
                    break;

                case IwsDataType.Real:
                    // Real values are parsed with the fixed English culture rather than the
                    // current one, so "1.5" reads as 1.5 whatever the user's locale.
                    variant = Variant.Create(Convert.ToDouble(value, MAApp.EnglishCulture));
                    break;

                case IwsDataType.String:
                    variant = Variant.Create(Convert.ToString(value, CultureInfo.CurrentCulture));
                    break;

                case IwsDataType.Time:
                    variant = Variant.Create(Convert.ToDateTime(value, CultureInfo.CurrentCulture));
                    break;

                default:
                    // Any other type produces an empty Variant instead of an exception.
                    variant = new Variant();
                    break;
            }

            return variant;
        }
    }
}
