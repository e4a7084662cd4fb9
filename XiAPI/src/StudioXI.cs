/*
 * Declares the shared types of the XiAPI layer: trace categories and levels, result codes,
 * endpoint protocol choices, and the callback interface for data changes and trace text.
 */
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;
using System.ServiceModel;
using Studio.Libraries;
using Xi.Client.Base;
using Xi.Client.Base.API;
using Xi.Contracts;
using Xi.Client.Credentials;
using Xi.Common.Support.Constants;
using Xi.Common.Support.Extensions;

namespace XiAPI
{
	public enum TraceOption
	{
		connection,
		subscription,
		read,
		write,
	};

	public enum TraceVerbosity
	{
		traceError,
		traceWarning,
		traceInfo,
	};

	/// <summary>
	/// StudioServer.Read and Write return InvalidConnection when CheckConnection(false) fails and
	/// InvalidGroup for an unknown group id.
	/// </summary>
	public enum XiError
	{
		XiSuccess,
		InvalidConnection,
		InvalidGroup,
		InvalidItem,
		ErrorSendingReadMessage,
		ItemIsNotWriteble,
		ErrorSendingWriteMessage,
		GeneralError,
	};

	public enum StudioXiProtocol
	{
		Auto, Http, wsHttp, NetTcp, NetPipe, Custom
	};

	public interface ICallBack
	{
		void dataReceived(int group, int item, XiValue value, bool trace);
		/// <summary>
		/// Option and verbosity arrive as plain ints, not as the enums above.
		/// </summary>
		void TraceMessage(int traceOption, int verbosity, string msg);
	};


}
