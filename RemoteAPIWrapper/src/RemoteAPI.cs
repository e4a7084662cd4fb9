#region using statement

using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Text;

#endregion

namespace RemoteAPIWrapper
{
	/// <summary>
	/// Error codes are 4 bytes signed integers. They are divided in ranges
	/// depending on the layer of the program that can cause a error code.
	/// Least significant 3 nibbles are error code with range
	/// 								---sEEE     
	///			FFFF							---	Error code
	///			0000							--- Serial port error
	///			B000							--- IR port error
	///			C000							--- Active Sync error
	///			D000							--- Virtual serial port error
	///			E000							--- TCP/IP error
	///	second nibble is reserved
	///			----s---						--- Reserved
	///	Most significant bit is used to indicate sign to keep consistency
	/// negative numbers are errors and positive are success codes
	///			s-------						--- Sign
	/// All together
	///		sEEEFFF0000						--- Reserved for errors codes in RE_API
	///		sEEE0000						--- Remote Api tools error
	///		sEEEF000						--- Not used
	///		sEEEB000						--- IR port error
	///		sEEEC000 						--- Active Sync error
	///		sEEED000						--- Virtual serial port error
	///		sEEEE000						--- TCP/IP error
	///		sFFF0000						--- Not used
	///		s000B000						--- IR port error
	///		s000C000						--- Active Sync Error
	///		s000D000						--- Virutal serial port error
	///		s000E000						--- TCP/IP error
	///		s0000000 -> s0000000			--- Reserved
	///			000F000 -> 0000FFF			--- Not used
	///			0000000 -> 0000FFF			--- Not used
	///			s00B000 -> s00B0FF			--- IR errors
	///			s00B100 -> s00B1FF			--- IR not valid command
	///			s00B200 -> s00B2FF			--- IR flags errors
	///			s00C00 -> s00CFFF			--- Active sync
	///			s00D00 -> s00DFFF			--- Virtual serial port
	///			s00E00 -> s00EFFF			--- TCP/IP 				
    /// </summary>
    public class RemoteAPI : IDisposable
    {
        /// <summary>
        /// Buffers are created with MAX_PATH + 1 chars while the library is told MAX_PATH, so a
        /// returned path can use all 260 chars with the null in the spare slot.
        /// </summary>
        private const int MAX_PATH = 260;

        #region Constants to be used in REAPICONNCONFIG structure
		/// <summary>
		/// TCP/IP connection
		/// </summary>
		public const int RE_API_TYPE_TCP_IP = 1;
		/// <summary>
		/// Serial port connection
		/// </summary>
        public const int RE_API_TYPE_SERIAL = 2;
		/// <summary>
		/// Active sync connection
		/// </summary>
        public const int RE_API_TYPE_ACTIVE_SYNC = 3;
		// Old devices support commands IND_OEM_CEVIEW_LI100 and IND_OEM_CEVIEW_LITE
		// this is kept for compatibility
		/// <summary>
		/// DEPRECATED. Use IND_OEM_CEVIEW_PRO
		/// </summary>
        public const int IND_OEM_CEVIEW_LI100	= 3;
		/// <summary>
		/// DEPRECATED. Use IND_OEM_CEVIEW_PRO
		/// </summary>
        public const int IND_OEM_CEVIEW_LITE	= 4; 
		/// <summary>
		/// Lite interface user has focus on the indicator, Communicator user want's take the focus.
		/// No messages sent when focus is changed.
		/// </summary>
        public const int IND_OEM_LITE_INTERFACE	= 6;
		/// <summary>
		/// Lite interface	user has focus on the indicator, Communicator user want's take the focus.
		/// No messages sent when focus is changed.
		/// </summary>
        public const int IND_OEM_LITE_LI250		= 6;
		/// <summary>
		/// Lite view user has focus on the indicator, ViewX user want's take the focus.
		/// No messages sent when focus is changed.
		/// </summary>
        public const int IND_OEM_VIEW_LITE		= 7; 
		/// <summary>
		/// Lite view	user has focus on the indicator, ViewX user want's take the focus.
		/// No messages sent when focus is changed.
		/// </summary>
        public const int IND_OEM_VIEW_LI750		= 8; 
		/// <summary>
		/// Lite plus	user has focus, Communicator user try to take the focus,
		/// message sent (WM_PC_COM_SNOOP_OFFER message is sent) the user has accepted the focus and the indicator
		/// takes the focus.
		/// </summary>
        public const int IND_OEM_LITE_PLUS		= 9; 
		/// <summary>
		/// Lite standard user has focus on the indicator, ViewX user want to take the focus, message is sent,
		/// user accept and ViewX use takes the focus.
		/// </summary>
        public const int IND_OEM_CEVIEW_STANDARD= 10;
		/// <summary>
		/// local user has focus, no messages sent if PC SW user want to use.
		/// </summary>
        public const int IND_OEM_LOCAL_INTERFACE=20;
		/// <summary>
		/// Local user has the focus and sees that PC SW wants to take the focus,
		/// then a message is sent the user can decide to accept or refuse the PC SW
		/// to take the focus.
		/// Equal to ViewLite Plus
		/// </summary>
        public const int IND_OEM_CEVIEW_PROF2K  =21;
		/// <summary>
		/// Local user presses a button, Local User has the focus and  PC SW can't take the focus
		/// Equal to Lite view
		/// </summary>
        public const int IND_OEM_CEVIEW_PRO     =23;
		/// <summary>
		/// PC SW allways have the focus. Local User can't take the focus.
		/// Equal to Operator301
		/// </summary>
        public const int IND_OEM_OPER_WORS      =30;
		/// <summary>
		/// PC SW user has focus and if local user force the focus accept or refuse is allowed.
		/// </summary>
        public const int IND_OEM_CONTROL_ROOM   =40;
		/// <summary>
		/// Advanced server. PC user and local user force feature.
		/// </summary>
        public const int IND_OEM_ADVANCED_SERVER =50;

		/// <summary>
		/// Computer is stopped. Used by ReApiGetInfo.
		/// </summary>
		public const int RE_API_STATUS_RUNTIME_STOPPED = 0;
		/// <summary>
		/// Computer is running. Used by ReApiGetInfo.
		/// </summary>
        public const int RE_API_STATUS_RUNTIME_RUNNING = 1;
        #endregion


        #region Error codes

		/// <summary>
		/// Remote API function is OK
		/// </summary>
        public const int RE_API_OK = 0;
		/// <summary>
		/// Invalid file name. Remote API can not use the file.
		/// </summary>
        public const int RE_API_ERROR_INVALID_FILENAME          = 1;
		/// <summary>
		/// File can't be readed because is corrupted.
		/// </summary>
        public const int RE_API_ERROR_INVALID_FORMAT            = 2;
		/// <summary>
		/// When using ReadFile can not remove it.
		/// </summary>
        public const int RE_API_ERROR_REMOVE_FILE               = 3;
		/// <summary>
		/// Can not create the file indicated.
		/// </summary>
        public const int RE_API_ERROR_CREATE_FILE               = 4;
		/// <summary>
		/// The specified file does not exists.
		/// </summary>
        public const int RE_API_ERROR_FILE_NOT_EXIST            = 5;
		/// <summary>
		/// This size in invalid. Remote API can not use the file.
		/// </summary>
        public const int RE_API_ERROR_INVALID_SIZE              = 6;
		/// <summary>
		/// The file can not be open.
		/// </summary>
        public const int RE_API_ERROR_OPEN_FILE                 = 7;
		/// <summary>
		/// The file can not be writted.
		/// </summary>
        public const int RE_API_ERROR_WRITING_FILE              = 8;
		/// <summary>
		/// The file can not be readed.
		/// </summary>
        public const int RE_API_ERROR_READING_FILE              = 9;
		/// <summary>
		/// The file is readed but the file ends.
		/// </summary>
        public const int RE_API_ERROR_EOF_FILE                  = 10;

		/// <summary>
		/// If an error file is readen can not be started the current running application.
		/// </summary>
        public const int RE_API_ERROR_CANNOT_START_RUNTIME      = 11;
		/// <summary>
		/// Can not exit from current running application.
		/// </summary>
        public const int RE_API_ERROR_CANNOT_STOP_RUNTIME       = 12;
		/// <summary>
		/// When calling ReApiRun the application is already running.
		/// </summary>
        public const int RE_API_ERROR_RUNTIME_ALREADY_STARTED   = 13;
		/// <summary>
		/// When calling ReApiStop the application is already stopped.
		/// </summary>
        public const int RE_API_ERROR_RUNTIME_NOT_STARTED       = 14;
		/// <summary>
		/// Can not create the specified directory.
		/// </summary>
        public const int RE_API_ERROR_CANNOT_CREATE_DIR         = 15;
		/// <summary>
		/// The specified directory is not valid.
		/// </summary>
        public const int RE_API_ERROR_INVALID_DIR               = 16;
		/// <summary>
		/// Can not remove the specified directory.
		/// </summary>
        public const int RE_API_ERROR_CANNOT_REMOVE_DIR         = 17;
		/// <summary>
		/// Access to the file is denied.
		/// </summary>
        public const int RE_API_ERROR_ACCESS_DENIED             = 18;
        /// <summary>
		/// Disk is full. We not started to copy any file.
		/// </summary>
		public const int RE_API_ERROR_DISK_FULL                 = 19;
		/// <summary>
		/// Can not open the file.
		/// </summary>
        public const int RE_API_ERROR_SHARING_VIOLATION			= 20;
		/// <summary>
		/// Try to access to locked parts of the file.
		/// </summary>
        public const int RE_API_ERROR_LOCK_VIOLATION			= 21;
		/// <summary>
		/// End of file has been found unespected.
		/// </summary>
        public const int RE_API_ERROR_HANDLE_EOF                = 22;
		/// <summary>
		/// A dis seek has been requested.
		/// </summary>
        public const int RE_API_ERROR_BADSEEK                   = 23;
		/// <summary>
		/// Input / Output error.
		/// </summary>
        public const int RE_API_ERROR_HARDIO                    = 24;

        /// <summary>
        /// Codes 25 to 38 have no description; only their names identify them.
        /// </summary>
        public const int RE_API_ERROR_TIMEOUT                   = 25;
        public const int RE_API_ERROR_CANNOT_GET_PROCESSOR      = 26;
        public const int RE_API_ERROR_CANNOT_GET_REM_STATUS     = 27;
        public const int RE_API_ERROR_CANNOT_GET_LICENSE        = 28;
        public const int RE_API_ERROR_CANNOT_SET_LICENSE        = 29;
        public const int RE_API_ERROR_CANNOT_SAVE_REGISTRY      = 30;
        public const int RE_API_ERROR_CANNOT_RELOAD_SCREEN      = 31;
        public const int RE_API_ERROR_GET_PRIVATE_PROFILE_INT   = 32;
        public const int RE_API_ERROR_GET_PRIVATE_PROFILE_STRING= 33;
        public const int RE_API_ERROR_WRITE_PRIVATE_PROFILE_STRING= 34;
        public const int RE_API_ERROR_START_TASK                = 35;
        public const int RE_API_ERROR_END_TASK                  = 36;
        public const int RE_API_ERROR_IS_TASK_RUNNING			= 37;
        public const int RE_API_ERROR_GET_USER_DEFAULT_LANGUAGE	= 38;
		/// <summary>
		/// An invalid ConnectType is used. Valid types are RE_API_TYPE_TCP_IP, RE_API_TYPE_SERIAL and RE_API_TYPE_ACTIVE_SYNC
		/// depending of the devices connection types.
		/// </summary>
        public const int RE_API_ERROR_INVALID_CONNECT_TYPE      = 39;
		/// <summary>
		/// A null parameter has been sent.
		/// </summary>
        public const int RE_API_ERROR_INVALID_NULL_PARAMETER    = 40;
		/// <summary>
		/// A path indicated where to find ARM execution files is invalid.
		/// </summary>
        public const int RE_API_ERROR_INVALID_REDIST_PATH       = 41;
		/// <summary>
		/// A invalid IP address has been specified.
		/// </summary>
        public const int RE_API_ERROR_INVALID_IP_ADDRESS        = 42;
		/// <summary>
		/// A invalid TCP/IP port has been specified.
		/// </summary>
        public const int RE_API_ERROR_INVALID_IP_PORT           = 43;
		/// <summary>
		/// A invalid time out has been specified.
		/// </summary>
        public const int RE_API_ERROR_INVALID_TIMEOUT           = 44;
		/// <summary>
		/// A Serial port is invalid. Or the serial port is not implemented. Or the serial port
		/// can not be open.
		/// </summary>
        public const int RE_API_ERROR_INVALID_SERIAL_PORT       = 45;
		/// <summary>
		/// When use ReApiConnect or ReApiConnectEx and a connection is already open. Please use ReApiDisconnect first.
		/// </summary>
        public const int RE_API_ERROR_CONNECTION_ALREADY_EXISTS = 46;
		/// <summary>
		/// Invalid user or password.
		/// </summary>
        public const int RE_API_ERROR_INVALID_USER              = 47;
		/// <summary>
		/// The connection has been lost.
		/// </summary>
        public const int RE_API_ERROR_NOT_CONNECTED             = 48;
		/// <summary>
		/// The license is not ok in the computer. ReApi can not control it.
		/// </summary>
        public const int RE_API_ERROR_NOT_LICENSED              = 49;
		/// <summary>
		/// An invalid license that is not ok for the connected computer.
		/// </summary>
        public const int RE_API_ERROR_INVALID_SITE_KEY          = 50;
		/// <summary>
		/// If the transference operation is aborted by user.
		/// </summary>
        public const int RE_API_ERROR_USER_ABORT                = 51;
		/// <summary>
		/// A invalid parameter with a too big value.
		/// </summary>
        public const int RE_API_ERROR_INVALID_PARAMETER_TOO_BIG = 52;
		/// <summary>
		/// The specified command had to be executed in the local device. It is not allowed to be executed remotely.
		/// Geneally because the user try to open a COM key.
		/// </summary>
        public const int RE_API_ERROR_COMMAND_ACCESS_DENIED     = 53;
		/// <summary>
		/// The command is not valid in the remote interface.
		/// </summary>
        public const int RE_API_ERROR_INVALID_COMMAND           = 54;
		/// <summary>
		/// When calla ReApiSend the runtime has been not stopped from another client or locally.
		/// RunStop feature is needed to restart the Runtime or retry -/.
		/// </summary>
        public const int RE_API_ERROR_RUNTIME_NOT_STOPPED       = 55;
		/// <summary>
		/// The connection after execute the command showed that can not be closed and open and needs
		/// to be closed. ReApiDiscconect is needed. (one license strategy).
		/// </summary>
        public const int RE_API_ERROR_CONNECTION_RESET          = 56;
		/// <summary>
		/// Tell to the dll that have to register a driver. As MessageBox functions, when the win CE program
		/// receives a new driver message, it stops and waits until the application press the OK button.
		/// It is not possible to register a driver using REMAPI. The only way to install a driver is
		/// using the OS way. CeSync to send the file and using the kdrvlsvc.exe to install the
		/// driver.
		/// </summary>
        public const int RE_API_ERROR_REGISTER_COM              = 57;
		/// <summary>
		/// RESERVED
		/// </summary>
        public const int RE_API_ERROR_INVALID_OEM_KEY           = 58;
		/// <summary>
		/// The users are not allowed to execute another remote api command during the time the previous is executed.
		/// </summary>
        public const int RE_API_ERROR_CANNOT_REENTER_INSIDE_RE_API = 59;
		/// <summary>
		/// Can not send the specified message.
		/// </summary>
        public const int RE_API_ERROR_POST_MESSAGE              = 60;
		/// <summary>
		/// Can not save the registry.
		/// </summary>
        public const int RE_API_ERROR_CANNOT_SET_REGISTRY       = 61;
		/// <summary>
		/// Can not uncompress the file with the HPACK compresor. Please contact with support.
		/// </summary>
        public const int RE_API_ERROR_UNCOMPRESSING_FILE        = 62;
		/// <summary>
		/// The registry of the connected computer has not users configured.
		/// </summary>
        public const int RE_API_ERROR_USERS_NOT_CONFIGURED      = 63;
		/// <summary>
		/// Can not encrypt the password.
		/// </summary>
        public const int RE_API_ERROR_ENCRYPTION_EROR           = 64;
		/// <summary>
		/// Can not execute the CeServer.
		/// </summary>
		public const int RE_API_ERROR_UPGRADING_CESERVER        = 65;
		/// <summary>
		/// The connected computer has not any administrators user an upgrade CeServer can not be executed.
		/// </summary>
        public const int RE_API_ERROR_NO_ADMINISTRTOR           = 66;
		/// <summary>
		/// The operation is not supported.
		/// </summary>
        public const int RE_API_OPERATION_NOT_SUPPORTED         = 67;
        /// <summary>
        /// Produced by this wrapper itself when the disconnect export returns 0; it is not reported
        /// by the library.
        /// </summary>
        public const int RE_API_ERROR_COULD_NOT_DISCONNECT		= 68;
		/// <summary>
		/// An exception in .NET. please send us an email to support to help to get a solution.
		/// </summary>
        public const int RE_API_ERROR_EXCEPTION                 = 200;

		/// <summary>
		/// Transferences with serial port over the network error base range. A network error has been found. RE_API
		/// can not identify the error. AN UDS error has been droped.
		/// </summary>
        public const int RE_API_SERIAL_BASE_EROR                = 1000;
		/// <summary>
		/// Can not load the unicomm.dll. Please contact with support.
		/// </summary>
        public const int RE_API_SERIAL_EROR_CANNOT_LOAD_UNICOMM_DLL             = RE_API_SERIAL_BASE_EROR + 0;
		/// <summary>
		/// Invalid Port
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVPORT                             = RE_API_SERIAL_BASE_EROR + 1;
		/// <summary>
		/// Invalid baud
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVBAUD                             = RE_API_SERIAL_BASE_EROR + 2;
		/// <summary>
		/// Invalid bits
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVNBITS                            = RE_API_SERIAL_BASE_EROR + 3;
		/// <summary>
		/// Invalid number of stop bits.
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVNSTOP                            = RE_API_SERIAL_BASE_EROR + 4;
		/// <summary>
		/// Invalid parity
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVPARITY                           = RE_API_SERIAL_BASE_EROR + 5;
		/// <summary>
		/// The selected IRQ is not allowed. Use an IRQ between 4 and 15 (9 is not valid)
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVIRQ                              = RE_API_SERIAL_BASE_EROR + 6;
		/// <summary>
		/// The specifeid serial port is in use.
		/// </summary>
        public const int RE_API_SERIAL_EROR_INUSE                               = RE_API_SERIAL_BASE_EROR + 7;
		/// <summary>
		/// The size used to allocate reception or text buffers or both is not valid.
		/// </summary>
        public const int RE_API_SERIAL_EROR_INVBUFSIZE                          = RE_API_SERIAL_BASE_EROR + 8;
		/// <summary>
		/// Not enough space to allocate the buffers.
		/// </summary>
        public const int RE_API_SERIAL_EROR_NOMEMORY                            = RE_API_SERIAL_BASE_EROR + 9;
		/// <summary>
		/// When the function ReadChar() is used there is no data in the transmission buffer.
		/// </summary>
        public const int RE_API_SERIAL_EROR_BUFTXEMPTY                          = RE_API_SERIAL_BASE_EROR + 10;
		/// <summary>
		/// The transmission buffer is full. Some bytes of the WriteBuffer or WriteChar operation are lost.
		/// </summary>
        public const int RE_API_SERIAL_EROR_BUFTXFULL                           = RE_API_SERIAL_BASE_EROR + 11;
		/// <summary>
		/// There is no data in the reception buffer.
		/// </summary>
        public const int RE_API_SERIAL_EROR_BUFRXEMPTY                          = RE_API_SERIAL_BASE_EROR + 12;
		/// <summary>
		/// The reception buffer is full. Bytes have been dropped.
		/// </summary>
        public const int RE_API_SERIAL_EROR_BUFRXFULL                           = RE_API_SERIAL_BASE_EROR + 13;
		/// <summary>
		/// A timeout has occured wating for the CTS
		/// </summary>
        public const int RE_API_SERIAL_EROR_TIMEOUTCTS                          = RE_API_SERIAL_BASE_EROR + 14;
		/// <summary>
		/// A timeout has occured wating for the start string.
		/// </summary>
        public const int RE_API_SERIAL_EROR_TIMEOUTSTARTMSG                     = RE_API_SERIAL_BASE_EROR + 15;
		/// <summary>
		/// A timeout has occured waiting for the end string.
		/// </summary>
        public const int RE_API_SERIAL_EROR_TIMEOUTENDMSG                       = RE_API_SERIAL_BASE_EROR + 16;
		/// <summary>
		/// A timeout has occured wating for a character to be received.
		/// </summary>
        public const int RE_API_SERIAL_EROR_TIMEOUTRXCHAR                       = RE_API_SERIAL_BASE_EROR + 17;
        /// <summary>
        /// Equals 1018, the serial base plus 18, between the receive and carrier timeouts.
        /// </summary>
        public const int RE_API_SERIAL_EROR_TIMEOUTTXCHAR                       = RE_API_SERIAL_BASE_EROR + 18;
		/// <summary>
		/// Carrier detect (DCD) is off.
		/// </summary>
        public const int RE_API_SERIAL_EROR_NOCD                                = RE_API_SERIAL_BASE_EROR + 19;
		/// <summary>
		/// DSR is off.
		/// </summary>
        public const int RE_API_SERIAL_EROR_NODSR                               = RE_API_SERIAL_BASE_EROR + 20;
        /// <summary>
        /// Equals 1021, the serial base plus 21.
        /// </summary>
        public const int RE_API_SERIAL_EROR_NO8250                              = RE_API_SERIAL_BASE_EROR + 21;
		/// <summary>
		/// The 8250 is transmitting.
		/// </summary>
        public const int RE_API_SERIAL_EROR_TXSTATUS                            = RE_API_SERIAL_BASE_EROR + 22;
		/// <summary>
		/// No control is waiting and the user press Esc or Enter.
		/// </summary>
        public const int RE_API_SERIAL_EROR_USER_ABORT                          = RE_API_SERIAL_BASE_EROR + 23;
		/// <summary>
		/// Can not get the file status.
		/// </summary>
        public const int RE_API_SERIAL_EROR_NOTSUPPORTED                        = RE_API_SERIAL_BASE_EROR + 24;
		/// <summary>
		/// Overun error. Character lost.
		/// </summary>
        public const int RE_API_SERIAL_EROR_OVERUN                              = RE_API_SERIAL_BASE_EROR + 25;
		/// <summary>
		/// Parity error.
		/// </summary>
        public const int RE_API_SERIAL_EROR_PARITY                              = RE_API_SERIAL_BASE_EROR + 26;
		/// <summary>
		/// Overun and Parity error.
		/// </summary>
        public const int RE_API_SERIAL_EROR_OVERUN_PARITY                       = RE_API_SERIAL_BASE_EROR + 27;
		/// <summary>
		/// Framing error.
		/// </summary>
        public const int RE_API_SERIAL_EROR_FRAMING                             = RE_API_SERIAL_BASE_EROR + 28;
		/// <summary>
		/// Framing and Overun error.
		/// </summary>
        public const int RE_API_SERIAL_EROR_FRAMING_OVERUN                      = RE_API_SERIAL_BASE_EROR + 29;
		/// <summary>
		/// Framing and Parity error.
		/// </summary>
        public const int RE_API_SERIAL_EROR_FRAMING_PARITY                      = RE_API_SERIAL_BASE_EROR + 30;
		/// <summary>
		/// Framing, Overun and Parity error.
		/// </summary>
        public const int RE_API_SERIAL_EROR_FRAMING_OVERUN_PAR                  = RE_API_SERIAL_BASE_EROR + 31;
		/// <summary>
		/// A timeout has occured after sending a character.
		/// </summary>
        public const int RE_API_SERIAL_EROR_TIMEOUT_SENDTX                      = RE_API_SERIAL_BASE_EROR + 32;
		/// <summary>
		/// The IR interface is locked by another program.
		/// </summary>
        public const int RE_API_SERIAL_EROR_IR_FAIL                             = RE_API_SERIAL_BASE_EROR + 33;

		/// <summary>
		/// Active sync transference error base range. An error of Active sync connection has been produced.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_BASE_EROR                           = 2000;
		/// <summary>
		/// Active sync is not installed or is not
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_NOT_INSTALLED                  = RE_API_ACTIVE_SYNC_BASE_EROR + 0;
		/// <summary>
		/// When is initializing rapi.dll a error has occured (RAPI_Init and RAPI_GetLastError)
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_INIT_RAPI                      = RE_API_ACTIVE_SYNC_BASE_EROR + 1;
		/// <summary>
		/// When executing RAPI_Connect a erro has occured.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_INIT_CONNECT                   = RE_API_ACTIVE_SYNC_BASE_EROR + 2;
		/// <summary>
		/// A connection with the device is not establissed.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_CONNECT                        = RE_API_ACTIVE_SYNC_BASE_EROR + 3;
		/// <summary>
		/// Error trying to access to version info on the connected device.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_GET_VERSION_INFO               = RE_API_ACTIVE_SYNC_BASE_EROR + 4;
		/// <summary>
		/// The selected device type is not a pocket pc.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_INV_DEVICE                     = RE_API_ACTIVE_SYNC_BASE_EROR + 5;
		/// <summary>
		/// Inavlid device version informaiton. The device is not a pocket pc.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_INV_DEVICE_VERSION             = RE_API_ACTIVE_SYNC_BASE_EROR + 6;
		/// <summary>
		/// Error trying to get temporary path file on the connected device.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_GET_TEMP_PATH                  = RE_API_ACTIVE_SYNC_BASE_EROR + 7;
		/// <summary>
		/// Wrong device. The device is not a pocket pc.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_INV_DEVICE_PLAT                = RE_API_ACTIVE_SYNC_BASE_EROR + 8;
		/// <summary>
		/// When remote API execute a exception calling to REAPICopyFile. Exception of the copy to MyRAPI.dll file to
		/// the temporary path indicated by RE_API_ACTIVE_SYNC_EROR_GET_TEMP_PATH. Please contact with support.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_COPY_MYRAPIDLL                 = RE_API_ACTIVE_SYNC_BASE_EROR+9;
		/// <summary>
		/// When remote API execute a exception calling to REAPICopyFile. Exception of the copy to
		/// MyRAPIGetPlatformType.dll file to
		/// the temporary path indicated by RE_API_ACTIVE_SYNC_EROR_GET_TEMP_PATH. Please contact with support.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_COPY_MYRAPIGETPLATFORMTYPEDLL  = RE_API_ACTIVE_SYNC_BASE_EROR+10;
		/// <summary>
		/// When trying to get the platform type with RAPI_GetPlatformType. Please contact with support.
		/// </summary>
        public const int RE_API_ACTIVE_SYNC_EROR_GETPLATFORMTYPE                = RE_API_ACTIVE_SYNC_BASE_EROR+11;
        /// <summary>
		/// Tcp/Ip transference error base range.
		/// </summary>
		public const int RE_API_TCP_BASE_ER                                     = 10000;

		/// <summary>
		/// Same value as RE_API_TCP_BASE_ER, so TCP/IP codes start at 10000.
		/// </summary>
		private const int WSABASEER										    = 10000;
        #endregion

        /// <summary>
        /// Set to null once disposed. Any later call passes null to DynamicNativeDll.GetMethod.
        /// </summary>
        NativeDllHandler _reApiLibraryHandle;
        [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls stop here because the handle was nulled on the first call.
            // The disposing flag is not consulted, so both paths release the library the same way.
            if (_reApiLibraryHandle == null || _reApiLibraryHandle.IsInvalid)
                return;

            _reApiLibraryHandle.Dispose();
            _reApiLibraryHandle = null;
        }
        /// <summary>
        /// Constructor for RemoteAPI object, used to init IDispose interace to be called by GarbageCollector
        /// </summary>
        /// <param name="work_directory">directory to search for native dll </param>
        public RemoteAPI(string work_directory)
        {
            // Try to load it from work directory and if it's not found let system search for library
            string remote_api_lib_name = "RemoteAPI.dll";
            // An empty or null directory leaves the bare name, so the system library search order
            // decides which RemoteAPI.dll is loaded. A directory ending in a backslash produces a
            // doubled separator.
            if (!string.IsNullOrEmpty(work_directory))
                remote_api_lib_name = work_directory + @"\" + remote_api_lib_name;
            // Every method looks up its export on this handle at call time. A failed load shows up
            // only as the per-call failure results, never as an exception here.
            _reApiLibraryHandle = DynamicNativeDll.LoadLibrary(remote_api_lib_name);
        }
        /// <summary>
        /// IDispose interace implementation
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize follows the release so that a finalizer in a derived class does not
            // run a second release.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #region Structures Definitions

        /// <summary>
        /// The field order and sizes must match the native structure exactly. The block is
        /// allocated with Marshal.SizeOf, and the library reads it by offset. With Unicode each
        /// char takes 2 bytes, so the size is 4 + 512 + 6*4 + 66 + 66 + 522 + 66 = 1260 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct REAPICONNCONFIG{
            public int  type;
            /// <summary>
            /// SizeConst counts characters including the terminating null, so at most 255
            /// characters of an address fit here.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		    public string ipAddress;
		    public int  ipPort;
		    public int  serialPort;
		    public int  serialBaud;
		    public int  serialRTS;
		    public int  serialCTS;
		    public int  timeout;
		    /// <summary>
		    /// 33 characters leave room for 32 visible characters plus the null.
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=33)]
            public string userName;
		    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=33)]
            public string userPassword;
		    /// <summary>
		    /// 261 is MAX_PATH plus the terminator.
		    /// </summary>
		    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=261)]
            public string productLocalPath;
		    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=33)]
            public string oemKey;
        }
        /// <summary>
        /// Passed straight into the library by ReApiConnectEx. The marshaled function pointer is
        /// only guaranteed while the delegate is reachable, so if the library keeps it after the
        /// call returns, the caller must hold its own reference.
        /// </summary>
        public delegate int REAPICONNECTIONCALLBACK();
        /// <summary>
        /// After remoteDir the offset is 3*512 + 4 + 512 + 522 = 2574 bytes. The marshaler pads 2
        /// bytes so canSendApp starts at 2576, and the native layout must pad the same way for the
        /// int fields to line up.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        public struct REAPIDEVICEINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string processor;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string os;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string osVersion;
		    public int status;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string productInfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]

            public string remoteDir;
            public int canSendApp;
	        public int canGetApp;
	        public int canInstallSystemFiles;
	        public int canSendFile;
	        public int canRunStop;
	        public int lockDownload;
	        public int freeMemory;
	        public int canResetMACID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string language;
        }

        /// <summary>
        /// The double forces 8-byte alignment. productType sits at offset 0, then 4 padding bytes,
        /// then version at 8, giving a 544-byte structure. Reordering fields or changing packing
        /// shifts every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct REAPILICENSE
        {
            public int productType;
            public double version;
            public int secureViewerClients;
            public int webClients;
            public int renmenoClients;
            public int isHardKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string SiteCode;
        }
        /// <summary>
        /// Both strings arrive as UTF-16 pointers that are valid only during the callback. cancel
        /// is a ref int, so writing to it changes the value the library sees after the callback
        /// returns.
        /// </summary>
        public delegate short REAPISTATUSCALLBACK(
             [MarshalAs(UnmanagedType.LPWStr)]string source,
             [MarshalAs(UnmanagedType.LPWStr)]string target,
             double percent,
             ref int cancel); 
        #endregion

        #region Delegates Declarations

        /// <summary>
        /// Every native export is StdCall with Unicode strings. Plain string parameters go in as
        /// null-terminated UTF-16, and StringBuilder parameters come back through a caller-sized
        /// buffer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
		private delegate int ReApiCheckTasksRunningDelegate
			 (string tasks, IntPtr rets, int n);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiConnectDelegate(
            IntPtr /*REAPICONNCONFIG*/ config);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiConnectExDelegate(
           IntPtr /*REAPICONNCONFIG*/ config,
           REAPICONNECTIONCALLBACK  callBack);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiCreateDirectoryDelegate(string directory);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiDisconnectDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate void ReApiEnableFileCompressionDelegate(int enable);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
		private delegate void ReApiEndTaskDelegate (string taskName);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiExistFileDelegate(string fileName);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetAppDelegate(string srcDir, string targetDir, StringBuilder errorFileName, int maxLen, REAPISTATUSCALLBACK callBack);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetAppFilesDelegate(string dir, ref IntPtr list);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetCurrentAppFileDelegate(StringBuilder srcFileName, int maxLen);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate void ReApiGetDefaultConnectionConfigDelegate(IntPtr /*REAPICONNCONFIG*/ config);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet=CharSet.Unicode)]
		private delegate int ReApiGetDelegate(string srcFileName, string targetDir, REAPISTATUSCALLBACK callBack);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetDirectoryList2Delegate(string dir, ref IntPtr dirList, ref IntPtr containSubFolders);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetDirectoryListDelegate(string dir, ref IntPtr dirList);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetDriveListDelegate(ref IntPtr driveList);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetInfoDelegate(IntPtr /*REAPIDEVICEINFO*/ deviceInfo);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiGetLicenseDelegate(IntPtr /*REAPILICENSE*/ license);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiIsConnectedDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiPostMessageDelegate(
            int message,
            int wParam,
            long lParam); // WARNING always send a long and no int

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiResetMACIDDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiRunDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSendAppDelegate(
            string srcDir, 
            string targetDir, 
            int onlyNewer, 
            StringBuilder errorFileName, 
            int maxLen, 
            REAPISTATUSCALLBACK callBack, 
            out int needSaveRegistry);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSendAppEx2Delegate(
            string srcDir, 
            string targetDir, 
            int onlyNewer,  
            StringBuilder errorFileName, 
            int maxLen, 
            REAPISTATUSCALLBACK callBack, 
            out int needSaveRegistry,
            int keepUserFiles,
            int sendDriverFiles,
            string redistPath,
            string systemTargetDir,
            string language);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSendAppExDelegate(
            string srcDir,
            string targetDir,
            int onlyNewer,
            StringBuilder errorFileName,
            int maxLen,
            REAPISTATUSCALLBACK callBack,
            out int needSaveRegistry,
            int keepUserFiles);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSendDelegate(string srcFileName, string targetDir, 
			REAPISTATUSCALLBACK callBack, 
            int registerCOM, 
            out int needSaveRegistry);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSendSystemFilesDelegate(
            string srcDir, 
            string targetDir, 
            string language, 
            int onlyNewer, 
            StringBuilder errorFileName, 
            int maxLen, 
            REAPISTATUSCALLBACK callBack, 
            out int needSaveRegistry);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSendSystemFilesExDelegate(
            string srcDir, 
            string targetDir, 
            string language, 
            int onlyNewer, 
            StringBuilder errorFileName, 
            int maxLen, 
            REAPISTATUSCALLBACK callBack, 
            out int needSaveRegistry,
            int allDriverFiles,
            string driverList);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiSetCurrentAppFileDelegate(string appFileName);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
       private delegate void ReApiSetLanguageDelegate(string language);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiStartTaskDelegate(string taskName);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiStopDelegate();

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int ReApiUpdateLicenseDelegate(string siteKey, out int needSaveRegistry);

        #endregion

        #region Remote API Functions

        public void ReApiGetDefaultConnectionConfig(ref REAPICONNCONFIG config)
        {
            ReApiGetDefaultConnectionConfigDelegate reApiGetDefaultConnectionConfig;

            if (!DynamicNativeDll.GetMethod("ReApiGetDefaultConnectionConfig", _reApiLibraryHandle, out reApiGetDefaultConnectionConfig))
                return;
            // The config is not copied into the block before the call, so the library is expected
            // to write every field. Whatever it writes is read back in full. If the export is
            // missing, config is left exactly as the caller passed it.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(config));
            try
            {
                reApiGetDefaultConnectionConfig(ptr);
                // PtrToStructure copies the inline strings into managed strings before the finally
                // frees the unmanaged block. Nothing in config points into that block afterwards.
                config = (RemoteAPI.REAPICONNCONFIG)Marshal.PtrToStructure(ptr, typeof(RemoteAPI.REAPICONNCONFIG));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public int ReApiConnect(REAPICONNCONFIG config)
        {
            ReApiConnectDelegate reApiConnect;

            // A missing export gives the same RE_API_ERROR_EXCEPTION as a managed exception thrown
            // during the call. The caller cannot tell the two apart from the code.
            if (!DynamicNativeDll.GetMethod("ReApiConnect", _reApiLibraryHandle, out reApiConnect))
                return RE_API_ERROR_EXCEPTION;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(config));
            try
            {
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure whose strings would need freeing. All string fields are ByValTStr and
                // sit inline, so FreeHGlobal alone releases everything.
                Marshal.StructureToPtr(config, ptr, false);
                return reApiConnect(ptr);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                // Any exception crossing the call, including a marshaling failure, is only traced
                // and turned into RE_API_ERROR_EXCEPTION. It never reaches the caller.
                return RE_API_ERROR_EXCEPTION;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public int ReApiConnectEx(REAPICONNCONFIG config, REAPICONNECTIONCALLBACK callBack)
        {
            ReApiConnectExDelegate reApiConnectEx;

            if (!DynamicNativeDll.GetMethod("ReApiConnectEx", _reApiLibraryHandle, out reApiConnectEx))
                return RE_API_ERROR_EXCEPTION;
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(config));
            try
            {
                // fDeleteOld is false for the same reason as in ReApiConnect: the block is fresh,
                // and inline ByValTStr fields leave nothing else to free.
                Marshal.StructureToPtr(config, ptr, false);
                // callBack stays referenced only through this argument during the call. It must be
                // kept alive by the caller for as long as the library may invoke it.
                return reApiConnectEx(ptr, callBack);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public int ReApiDisconnect()
        {
            ReApiDisconnectDelegate reApiDisconnect;

            if (!DynamicNativeDll.GetMethod("ReApiDisconnect", _reApiLibraryHandle, out reApiDisconnect))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                int nRet;
                nRet = reApiDisconnect();
                // The library's disconnect export reports success as nonzero and failure as 0.
                // This maps that onto the error-code rule, so failure becomes
                // RE_API_ERROR_COULD_NOT_DISCONNECT and success becomes RE_API_OK.
                if (nRet == 0)
                {
                    return RE_API_ERROR_COULD_NOT_DISCONNECT;
                }
                else
                    return RE_API_OK;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// deviceInfo is overwritten only when the library returns 0. On any other code the
        /// caller's previous contents are kept.
        /// </summary>
        public int ReApiGetInfo(ref REAPIDEVICEINFO deviceInfo)
        {
            ReApiGetInfoDelegate reApiGetInfo;

            if (!DynamicNativeDll.GetMethod("ReApiGetInfo", _reApiLibraryHandle, out reApiGetInfo))
                return RE_API_ERROR_EXCEPTION;

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(deviceInfo));
            try
            {
                int nRet;
                nRet = reApiGetInfo(ptr);
                if (RE_API_OK == nRet)
                    deviceInfo = (REAPIDEVICEINFO)Marshal.PtrToStructure(ptr, typeof(REAPIDEVICEINFO));
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
            finally
            {
               Marshal.FreeHGlobal(ptr); 
            }

        }

        public int ReApiSend(string srcFileName, string targetDir, REAPISTATUSCALLBACK callBack, int registerCOM, out int needSaveRegistry)
        {
            // Out parameters must be assigned before the early return for a missing export. The
            // caller therefore sees 0 whenever the library was not reached.
            needSaveRegistry = 0;
            ReApiSendDelegate reApiSend;

            if (!DynamicNativeDll.GetMethod("ReApiSend", _reApiLibraryHandle, out reApiSend))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                return reApiSend(srcFileName, targetDir, callBack, registerCOM, out needSaveRegistry);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiGet(string srcFileName, string targetDir, REAPISTATUSCALLBACK callBack)
        {
            ReApiGetDelegate reApiGet;

            if (!DynamicNativeDll.GetMethod("ReApiGet", _reApiLibraryHandle, out reApiGet))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                return reApiGet(srcFileName, targetDir, callBack);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiGetCurrentAppFile(out string srcFileName)
        {
            srcFileName = "";
            ReApiGetCurrentAppFileDelegate reApiGetCurrentAppFile;
            
            if (!DynamicNativeDll.GetMethod("ReApiGetCurrentAppFile", _reApiLibraryHandle, out reApiGetCurrentAppFile))
                return RE_API_ERROR_EXCEPTION;
           
            try
            {
                // The buffer holds MAX_PATH + 1 chars, but the library is told MAX_PATH. This
                // keeps one char spare beyond the length passed for the terminating null.
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiGetCurrentAppFile(sb, MAX_PATH);
                // srcFileName is replaced only when the call returns 0. On any error code it stays
                // empty.
                if (RE_API_OK == nRet)
                    srcFileName = sb.ToString(0,sb.Length);
                return nRet;
                
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiSetCurrentAppFile(string appFileName)
        {
            ReApiSetCurrentAppFileDelegate reApiSetCurrentAppFile;
           
            if (!DynamicNativeDll.GetMethod("ReApiSetCurrentAppFile", _reApiLibraryHandle, out reApiSetCurrentAppFile))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                return reApiSetCurrentAppFile(appFileName);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiRun()
        {
            ReApiRunDelegate reApiRun;

            if (!DynamicNativeDll.GetMethod("ReApiRun", _reApiLibraryHandle, out reApiRun))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                return reApiRun();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiStop()
        {
            ReApiStopDelegate reApiStop;

            if (!DynamicNativeDll.GetMethod("ReApiStop", _reApiLibraryHandle, out reApiStop))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                return reApiStop();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// license is overwritten only on a 0 return, so a failed query leaves the caller's struct
        /// unchanged.
        /// </summary>
        public int ReApiGetLicense(ref REAPILICENSE license)
        {
            ReApiGetLicenseDelegate reApiGetLicense;
            
            if (!DynamicNativeDll.GetMethod("ReApiGetLicense", _reApiLibraryHandle, out reApiGetLicense))
                return RE_API_ERROR_EXCEPTION;
             
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(license));
            try
            {
                int nRet = reApiGetLicense(ptr);
                if (nRet == 0)
                    license = (REAPILICENSE)Marshal.PtrToStructure(ptr, typeof(REAPILICENSE));
                return nRet;
            }
            catch (Exception ex)
            {
                 Trace.WriteLine(ex.Message);
                 return RE_API_ERROR_EXCEPTION;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public int ReApiUpdateLicense(string siteKey, out int needSaveRegistry)
        {
            // Assigned first so the caller sees 0 when the export is missing and the library is
            // never reached.
            needSaveRegistry = 0;
            ReApiUpdateLicenseDelegate reApiUpdateLicense;

            if (!DynamicNativeDll.GetMethod("ReApiUpdateLicense", _reApiLibraryHandle, out reApiUpdateLicense))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                return reApiUpdateLicense(siteKey, out needSaveRegistry);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiResetMACID()
        {
            ReApiResetMACIDDelegate reApiResetMACID;

            if (!DynamicNativeDll.GetMethod("ReApiResetMACID", _reApiLibraryHandle, out reApiResetMACID))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                return reApiResetMACID();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiSendApp(string srcDir, string targetDir, int onlyNewer, out string errorFileName, REAPISTATUSCALLBACK callBack, out int needSaveRegistry)
        {
            errorFileName = "";
            needSaveRegistry = 0;
            ReApiSendAppDelegate reApiSendApp;

            if (!DynamicNativeDll.GetMethod("ReApiSendApp", _reApiLibraryHandle, out reApiSendApp))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                // Same sizing as ReApiGetCurrentAppFile: one char of capacity more than the length
                // passed to the library.
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiSendApp(srcDir, targetDir, onlyNewer, sb, MAX_PATH, callBack, out needSaveRegistry);
                // errorFileName is copied only when the call returns 0. After a failing transfer
                // it stays empty, whatever the library wrote into the buffer.
                if (RE_API_OK == nRet)
                    errorFileName = sb.ToString(0, sb.Length);
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiSendAppEx(string srcDir, string targetDir, int onlyNewer, out string errorFileName, REAPISTATUSCALLBACK callBack, out int needSaveRegistry, int keepUserFiles)
        {
            needSaveRegistry = 0;
            errorFileName = "";
            ReApiSendAppExDelegate reApiSendAppEx;

            if (!DynamicNativeDll.GetMethod("ReApiSendAppEx", _reApiLibraryHandle, out reApiSendAppEx))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiSendAppEx(srcDir, targetDir, onlyNewer, sb, MAX_PATH, callBack, out needSaveRegistry, keepUserFiles);
                if (RE_API_OK == nRet)
                    errorFileName = sb.ToString(0, sb.Length);
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiSendAppEx2(
            string srcDir,
            string targetDir,
            int onlyNewer,
            out string errorFileName,
            REAPISTATUSCALLBACK callBack,
            out int needSaveRegistry,
            int keepUserFiles,
            int sendDriverFiles,
            string redistPath,
            string systemTargetDir,
            string language)
        {
            needSaveRegistry = 0;
            errorFileName = "";
            ReApiSendAppEx2Delegate reApiSendAppEx2;

            if (!DynamicNativeDll.GetMethod("ReApiSendAppEx2", _reApiLibraryHandle, out reApiSendAppEx2))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiSendAppEx2(srcDir, targetDir, onlyNewer, sb, MAX_PATH, callBack, out needSaveRegistry, keepUserFiles, sendDriverFiles, redistPath, systemTargetDir, language);
                if (RE_API_OK == nRet)
                    errorFileName = sb.ToString(0, sb.Length);
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiGetApp(string srcDir, string targetDir, out string errorFileName, REAPISTATUSCALLBACK callBack)
        {
            errorFileName = "";
            ReApiGetAppDelegate reApiGetApp;

            if (!DynamicNativeDll.GetMethod("ReApiGetApp", _reApiLibraryHandle, out reApiGetApp))
                return RE_API_ERROR_EXCEPTION;
            try
            {
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiGetApp(srcDir, targetDir, sb, MAX_PATH, callBack);
                if (RE_API_OK == nRet)
                    errorFileName = sb.ToString(0, sb.Length);
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiSendSystemFiles(string srcDir, string targetDir, string language, int onlyNewer, ref string errorFileName, REAPISTATUSCALLBACK callBack, out int needSaveRegistry)
        {
            needSaveRegistry = 0;
            // errorFileName is a ref parameter, but its incoming value is overwritten here and
            // never read.
            errorFileName = "";
            ReApiSendSystemFilesDelegate reApiSendSystemFiles;

            if (!DynamicNativeDll.GetMethod("ReApiSendSystemFiles", _reApiLibraryHandle, out reApiSendSystemFiles))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiSendSystemFiles(srcDir, targetDir, language, onlyNewer, sb, MAX_PATH, callBack, out needSaveRegistry);
                if (RE_API_OK == nRet)
                    errorFileName = sb.ToString(0, sb.Length);
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiSendSystemFilesEx(string srcDir, string targetDir, string language, int onlyNewer, ref string errorFileName, REAPISTATUSCALLBACK callBack, out int needSaveRegistry, int allDriverFiles, string driverList)
        {
            needSaveRegistry = 0;
            // As in ReApiSendSystemFiles, the incoming value of errorFileName is discarded before
            // the call.
            errorFileName = "";
            ReApiSendSystemFilesExDelegate reApiSendSystemFilesEx;

            if (!DynamicNativeDll.GetMethod("ReApiSendSystemFilesEx", _reApiLibraryHandle, out reApiSendSystemFilesEx))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                StringBuilder sb = new StringBuilder(MAX_PATH + 1);
                int nRet = reApiSendSystemFilesEx(srcDir, targetDir, language, onlyNewer, sb, MAX_PATH, callBack, out needSaveRegistry, allDriverFiles, driverList);
                if (RE_API_OK == nRet)
                    errorFileName = sb.ToString(0, sb.Length);
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Any nonzero result means connected. A missing export or an exception also yields false,
        /// so false does not prove that a disconnect happened.
        /// </summary>
        public bool ReApiIsConnected()
        {
              ReApiIsConnectedDelegate reApiIsConnected;

              if (!DynamicNativeDll.GetMethod("ReApiIsConnected", _reApiLibraryHandle, out reApiIsConnected))
                  return false;

              try
              {
                  int nRet = reApiIsConnected();
                  if (0 == nRet)
                      return false;
                  else
                      return true;
              }
              catch (Exception ex)
              {
                  Trace.WriteLine(ex.Message);
                  return false;
              }
        }

        public int ReApiGetDirectoryList(string dir, out string dirList)
        {
            dirList = "";
            ReApiGetDirectoryListDelegate reApiGetDirectoryList;

            if (!DynamicNativeDll.GetMethod("ReApiGetDirectoryList", _reApiLibraryHandle, out reApiGetDirectoryList))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                IntPtr dirListPtr = IntPtr.Zero;
                int nRet=reApiGetDirectoryList(dir, ref dirListPtr);
                // The pointer is read and released only when the call returns 0 and the pointer is
                // non-null. A buffer handed back together with a nonzero code is neither read nor
                // released here, and dirList stays empty.
                if (nRet == RE_API_OK && dirListPtr != IntPtr.Zero)
                {
                    // The list is read as a null-terminated UTF-16 string and then released with
                    // FreeHGlobal. After a successful call the buffer belongs to this wrapper, so
                    // it must have been allocated in a way that FreeHGlobal can release.
                    dirList = Marshal.PtrToStringUni(dirListPtr);
                    Marshal.FreeHGlobal(dirListPtr);
                }
                return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiGetDirectoryList2(string dir, out string dirList, out string containSubFolders)
        {
            dirList = "";
            containSubFolders = "";
            ReApiGetDirectoryList2Delegate reApiGetDirectoryList2;

            if (!DynamicNativeDll.GetMethod("ReApiGetDirectoryList2", _reApiLibraryHandle, out reApiGetDirectoryList2))
                return RE_API_ERROR_EXCEPTION;
                 
            try
            {
                 IntPtr dirListPtr = IntPtr.Zero;
                 IntPtr containsSubFoldersPtr = IntPtr.Zero;
                 // Each of the two returned buffers is checked and released on its own, so one
                 // null pointer still lets the other string through. Both are ignored unless the
                 // code is 0.
                 int nRet = reApiGetDirectoryList2(dir,ref dirListPtr, ref containsSubFoldersPtr);
                 if (RE_API_OK == nRet)
                 {
                     if (dirListPtr != IntPtr.Zero)
                     {
                         dirList = Marshal.PtrToStringUni(dirListPtr);
                         Marshal.FreeHGlobal(dirListPtr);
                     }
                     if (containsSubFoldersPtr != IntPtr.Zero)
                     {
                         containSubFolders = Marshal.PtrToStringUni(containsSubFoldersPtr);
                         Marshal.FreeHGlobal(containsSubFoldersPtr);
                     }
                 }
                 return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }  
        }

        public int ReApiGetDriveList(out string driveList)
        {
            driveList = "";
            ReApiGetDriveListDelegate reApiGetDriveList;

            if (!DynamicNativeDll.GetMethod("ReApiGetDriveList", _reApiLibraryHandle, out reApiGetDriveList))
                return RE_API_ERROR_EXCEPTION;
                
            try
            {
                 IntPtr driveListPtr = IntPtr.Zero;
                 // Same ownership rule as the directory lists: on code 0 the string is copied and
                 // the native buffer is released here with FreeHGlobal.
                 int nRet = reApiGetDriveList(ref driveListPtr);
                 if (RE_API_OK == nRet)
                 {
                   if (driveListPtr != IntPtr.Zero)
                   {
                        driveList = Marshal.PtrToStringUni(driveListPtr);
                        Marshal.FreeHGlobal(driveListPtr);
                   }
                 }
                 return nRet;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiGetAppFiles(string dir, out string list)
        {
            list = "";
            ReApiGetAppFilesDelegate reApiGetAppFiles;

            if (!DynamicNativeDll.GetMethod("ReApiGetAppFiles", _reApiLibraryHandle, out reApiGetAppFiles))
                return RE_API_ERROR_EXCEPTION;
    
            try
            {
                 IntPtr listPtr = IntPtr.Zero;
                 // Same ownership rule as the directory lists: on code 0 the string is copied and
                 // the native buffer is released here with FreeHGlobal.
                 int nRet = reApiGetAppFiles(dir,ref listPtr);
                 if (RE_API_OK == nRet)
                 {
                    if (listPtr != IntPtr.Zero)
                    {
                        list = Marshal.PtrToStringUni(listPtr);
                        Marshal.FreeHGlobal(listPtr);
                    }
                 }
                 return nRet;
             }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiCreateDirectory(string directory)
        {
            ReApiCreateDirectoryDelegate reApiCreateDirectory;
                
            if (!DynamicNativeDll.GetMethod("ReApiCreateDirectory", _reApiLibraryHandle, out reApiCreateDirectory))
                return RE_API_ERROR_EXCEPTION;
 
            try
            {

                return reApiCreateDirectory(directory);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        public int ReApiPostMessage(int message, int wParam, long lParam)
        {
            ReApiPostMessageDelegate reApiPostMessage;
               
            if (!DynamicNativeDll.GetMethod("ReApiPostMessage", _reApiLibraryHandle, out reApiPostMessage))
                return RE_API_ERROR_EXCEPTION;

            try
            {
                // lParam keeps its 64-bit width on every platform. Under StdCall on x86 the
                // managed argument sizes must match the export's exactly, because the callee
                // removes them from the stack.
                return reApiPostMessage(message, wParam, lParam);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return RE_API_ERROR_EXCEPTION;
            }
        }

        /// <summary>
        /// Like ReApiIsConnected: false covers "absent", a missing export and an exception alike.
        /// </summary>
        public bool ReApiExistFile(string fileName)
        {
            ReApiExistFileDelegate reApiExistFile;
            
            if (!DynamicNativeDll.GetMethod("ReApiExistFile", _reApiLibraryHandle, out reApiExistFile))
                return false;

            try
            {
                int nRet;
                nRet = reApiExistFile(fileName);
                if (0 == nRet)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }
        }

		/// <summary>
		/// The native function returns nothing, so a missing export or an exception leaves no trace
		/// for the caller beyond the Trace output.
		/// </summary>
		public void ReApiSetLanguage(string language) 
        {  
            ReApiSetLanguageDelegate reApiSetLanguage;

            if (!DynamicNativeDll.GetMethod("ReApiSetLanguage", _reApiLibraryHandle, out reApiSetLanguage))
                return;

            try
            {
                reApiSetLanguage(language);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Nonzero means started. A missing export or an exception both read as false.
        /// </summary>
        public bool ReApiStartTask(string taskName)
        {
            ReApiStartTaskDelegate reApiStartTask;
              
            if (!DynamicNativeDll.GetMethod("ReApiStartTask", _reApiLibraryHandle, out reApiStartTask))
                return false;
          
            try
            {
                int nRet;
                nRet = reApiStartTask(taskName);
                if (0 == nRet)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                return false;
            }      
        }

        public bool ReApiCheckTasksRunning(string tasks,
			ref bool[] rets, int n)
		{
			ReApiCheckTasksRunningDelegate reApiCheckTasksRunning;
               
            if (!DynamicNativeDll.GetMethod("ReApiCheckTasksRunning", _reApiLibraryHandle, out reApiCheckTasksRunning))
                return false;
			
			// This clearing loop runs before the try block. An n larger than rets.Length therefore
			// throws IndexOutOfRangeException to the caller instead of being traced and turned
			// into false.
			for (int i=0; i<n; i++) rets[i] = false;

			// One 4-byte int per task is allocated for the library to fill, so n = 3 reserves 12
			// bytes. n must not exceed rets.Length, and a negative n makes the requested size
			// negative.
			IntPtr ptr=Marshal.AllocHGlobal(4 * n);

			try
			{
				int nRet=reApiCheckTasksRunning(tasks, ptr, n);

				// Here a nonzero return means success, unlike the 0 = RE_API_OK rule of the other
				// calls. Only then are the per-task flags copied back. On failure every entry of
				// rets stays false.
				if (0 != nRet)
				{
					int[] pRets = new int[n];
					Marshal.Copy(ptr, pRets, 0, n);
					for (int i=0; i<n; i++)
						rets[i] = !(0 == pRets[i]);
				}
				return !(0 == nRet);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				return false;
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
		}

		/// <summary>
		/// No result is reported, and a missing export is skipped silently.
		/// </summary>
		public void ReApiEndTask(string taskName)
		{
			ReApiEndTaskDelegate reApiEndTask;
            if (!DynamicNativeDll.GetMethod("ReApiEndTask", _reApiLibraryHandle, out reApiEndTask))
                return;
			try
			{
				reApiEndTask(taskName);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

        /// <summary>
        /// No result is reported. enable is passed as an int, not a bool, so its value reaches the
        /// library unchanged.
        /// </summary>
        public void ReApiEnableFileCompression(int enable)
        {
			ReApiEnableFileCompressionDelegate reApiEnableFileCompression;
            if (!DynamicNativeDll.GetMethod("ReApiEnableFileCompression", _reApiLibraryHandle, out reApiEnableFileCompression))
                return;
			try
			{
				reApiEnableFileCompression(enable);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
        }
        #endregion
    }
}
