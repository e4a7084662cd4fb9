/*
 * Holds a driver's communication settings as strings and writes them to a "<driverName>.tfc" text
 * file in the config folder. Callers construct it with the folder and driver name, set the
 * properties they need, then call Save. Any property left null is written as a fixed default, so a
 * fresh instance still saves a complete file. Save writes 38 values covering the serial, modem and
 * network settings, as text with no parsing or range checks. Each call rewrites the whole file
 * from the current state.
 */
using System.IO;

namespace TagSourceLibrary.TFC
{
    /// <summary>
    /// This writes one value per line in a fixed order, so the order of the WriteLine calls is the
    /// file format; reordering, adding or removing a line shifts every later field.
    /// </summary>
    public class TFCFile
    {
        /// <summary>
        /// Set only by the constructor, so an instance always saves to the same folder; no property
        /// changes it.
        /// </summary>
        private string _configPath;
        /// <summary>
        /// Forms the file name stem, so driver name "DRV" gives the file "DRV.tfc".
        /// </summary>
        private string _driverName;

        // Serial Communication

        private string _serialPort;
        private string _baudRate;
        private string _dataBits;
        private string _stopBits;
        private string _parity;

        /// <summary>
        /// Save never writes _string1; the slot after Parity carries _station instead, so a value
        /// set through String1 does not reach the file.
        /// </summary>
        private string _string1;        // stringN1 = service name : not used : preserved for compatibility
        private string _string2;        // stringN2 = topic : not used : preserved for compatibility

        private string _long1;      // N/A
        private string _long2;      // N/A

        /// <summary>
        /// Written as the sixth value, right after Parity, though it is declared after the Long
        /// fields; the order of these declarations is not the file order.
        /// </summary>
        private string _station; // station IP string

        private string _timeoutStartRx;
        private string _timeoutEndRx;
        private string _timeoutRxChar;
        private string _timeoutCts;

        private string _controlRts;
        private string _verifyCts;

        private string _txBufLen;
        private string _rxBufLen;
        private string _retries;

        private string _callOldInterrupt;
        private string _enableIR;

        // modem

        private string _connType;
        private string _modemName;
        private string _phone;

        private string _modemStatus;
        private string _modemStatusDesc;
        private string _dialOutTrigger;
        private string _hangUpTrigger;

        private string _autoConn;
        private string _retryInterval;

        private string _autoDisconn;
        private string _disconnSecs;

        private string _enableAnswer;


        // network

        private string _networkIP;
        private string _networkPort;
        private string _networkStatus;

        private string _serverMode;

        private string _requestsMaximum;
        private string _requestsPerStation;


        /// <summary>
        /// Each property stores the string exactly as given. A value holding a line break would add
        /// a line to the file and shift every later field. Setting null brings back the default at
        /// the next Save.
        /// </summary>
        public string SerialPort { get { return _serialPort; } set { _serialPort = value; } }
        public string BaudRate { get { return _baudRate; } set { _baudRate = value; } }
        public string DataBits { get { return _dataBits; } set { _dataBits = value; } }
        public string StopBits { get { return _stopBits; } set { _stopBits = value; } }
        public string Parity { get { return _parity; } set { _parity = value; } }

        public string String1 { get { return _string1; } set { _string1 = value; } }     // service in the URI
        public string String2 { get { return _string2; } set { _string2 = value; } }     // topic in the URI

        public string Long1 { get { return _long1; } set { _long1 = value; } }     // N/A
        public string Long2 { get { return _long2; } set { _long2 = value; } }     // N/A

        public string Station { get { return _station; } set { _station = value; } }

        public string TimeoutStartRx { get { return _timeoutStartRx; } set { _timeoutStartRx = value; } }
        public string TimeoutEndRx { get { return _timeoutEndRx; } set { _timeoutEndRx = value; } }
        public string TimeoutRxChar { get { return _timeoutRxChar; } set { _timeoutRxChar = value; } }
        public string TimeoutCts { get { return _timeoutCts; } set { _timeoutCts = value; } }

        public string ControlRts { get { return _controlRts; } set { _controlRts = value; } }
        public string VerifyCts { get { return _verifyCts; } set { _verifyCts = value; } }
        public string TxBufLen { get { return _txBufLen; } set { _txBufLen = value; } }
        public string RxBufLen { get { return _rxBufLen; } set { _rxBufLen = value; } }
        public string Retries { get { return _retries; } set { _retries = value; } }

        // modem

        public string CallOldInterrupt { get { return _callOldInterrupt; } set { _callOldInterrupt = value; } }

        public string EnableIR { get { return _enableIR; } set { _enableIR = value; } }

        /// <summary>
        /// ConnType is the 21st value, between the serial block and the modem block.
        /// </summary>
        public string ConnType { get { return _connType; } set { _connType = value; } }

        // modem

        public string ModemName { get { return _modemName; } set { _modemName = value; } }
        public string Phone { get { return _phone; } set { _phone = value; } }

        public string ModemStatus { get { return _modemStatus; } set { _modemStatus = value; } }     // not used, preserved for compatibility
        public string ModemStatusDesc { get { return _modemStatusDesc; } set { _modemStatusDesc = value; } }  // not used, preserved for compatibility
        public string DialOutTrigger { get { return _dialOutTrigger; } set { _dialOutTrigger = value; } }   // not used, preserved for compatibility
        public string HangUpTrigger { get { return _hangUpTrigger; } set { _hangUpTrigger = value; } }    // not used, preserved for compatibility

        public string AutoConn { get { return _autoConn; } set { _autoConn = value; } }
        public string RetryInterval { get { return _retryInterval; } set { _retryInterval = value; } }

        public string AutoDisconn { get { return _autoDisconn; } set { _autoDisconn = value; } }
        public string DisconnSecs { get { return _disconnSecs; } set { _disconnSecs = value; } }

        public string EnableAnswer { get { return _enableAnswer; } set { _enableAnswer = value; } }

        // network

        public string NetworkIP { get { return _networkIP; } set { _networkIP = value; } }
        public string NetworkPort { get { return _networkPort; } set { _networkPort = value; } }
        public string NetworkStatus { get { return _networkStatus; } set { _networkStatus = value; } }

        public string ServerMode { get { return _serverMode; } set { _serverMode = value; } }

        public string RequestsMaximum { get { return _requestsMaximum; } set { _requestsMaximum = value; } }
        public string RequestsPerStation { get { return _requestsPerStation; } set { _requestsPerStation = value; } }


        /// <summary>
        /// The config path is joined straight to the driver name, so it must end with a separator.
        /// For example, "C:\Cfg\" with "DRV" gives "C:\Cfg\DRV.tfc".
        /// </summary>
        public TFCFile(string configPath, string driverName)
        {
            // Neither argument is checked; a null path joins as an empty string, so the file would
            // be created relative to the current working directory.
            _configPath = configPath;
            _driverName = driverName;
        }

        #region File Save and Open
        /// <summary>
        /// Each call builds the file from the current fields, so two calls with no changes in
        /// between give the same file. An IO failure, such as a missing folder, reaches the caller
        /// as an exception.
        /// </summary>
        public void Save()
        {
            // CreateText overwrites any existing file.
            using (StreamWriter sw = File.CreateText(_configPath + _driverName + ".tfc"))
            {
                // A null field writes its default value; an empty string is written as it is.
                sw.WriteLine(_serialPort == null ? "COM1" : _serialPort);
                // For example, with only BaudRate set to "19200", the file starts with "COM1" then
                // "19200", and every other value takes its default.
                sw.WriteLine(_baudRate == null ? "9600" : _baudRate);
                sw.WriteLine(_dataBits == null ? "8" : _dataBits);
                sw.WriteLine(_stopBits == null ? "1" : _stopBits);
                sw.WriteLine(_parity == null ? "2" : _parity);

                // server file has the service name and the topic here
                // we need to store the station name instead of the service name
                sw.WriteLine(_station == null ? "" : _station);             // see comment
                // _string2 fills the seventh value; the two Long slots after it default to "0"
                // rather than to an empty string.
                sw.WriteLine(_string2 == null ? "" : _string2);
                sw.WriteLine(_long1 == null ? "0" : _long1);
                sw.WriteLine(_long2 == null ? "0" : _long2);

                // Timeouts, buffer lengths and retries are kept as text, so "1000" or any other
                // form the caller sets reaches the file unchanged.
                sw.WriteLine(_timeoutStartRx == null ? "1000" : _timeoutStartRx);
                sw.WriteLine(_timeoutEndRx == null ? "0" : _timeoutEndRx);
                sw.WriteLine(_timeoutRxChar == null ? "500" : _timeoutRxChar);
                sw.WriteLine(_timeoutCts == null ? "100" : _timeoutCts);
                sw.WriteLine(_controlRts == null ? "0" : _controlRts);
                sw.WriteLine(_verifyCts == null ? "0" : _verifyCts);
                sw.WriteLine(_txBufLen == null ? "512" : _txBufLen);
                sw.WriteLine(_rxBufLen == null ? "512" : _rxBufLen);
                sw.WriteLine(_retries == null ? "0" : _retries);
                sw.WriteLine(_callOldInterrupt == null ? "0" : _callOldInterrupt);
                sw.WriteLine(_enableIR == null ? "0" : _enableIR);

                sw.WriteLine(_connType == null ? "0" : _connType);

                // The modem name defaults to "1", not to an empty string as the phone number below
                // does.
                sw.WriteLine(_modemName == null ? "1" : _modemName);
                sw.WriteLine(_phone == null ? "" : _phone);

                // These four status and trigger slots each still take a line, empty by default, so
                // dropping any of them would shift every later field.
                sw.WriteLine(_modemStatus == null ? "" : _modemStatus);
                sw.WriteLine(_modemStatusDesc == null ? "" : _modemStatusDesc);
                sw.WriteLine(_dialOutTrigger == null ? "" : _dialOutTrigger);
                sw.WriteLine(_hangUpTrigger == null ? "" : _hangUpTrigger);

                sw.WriteLine(_autoConn == null ? "1" : _autoConn);
                sw.WriteLine(_retryInterval == null ? "120" : _retryInterval);

                sw.WriteLine(_autoDisconn == null ? "1" : _autoDisconn);
                sw.WriteLine(_disconnSecs == null ? "120" : _disconnSecs);

                sw.WriteLine(_enableAnswer == null ? "0" : _enableAnswer);

                sw.WriteLine(_networkIP == null ? "0.0.0.0" : _networkIP);
                sw.WriteLine(_networkPort == null ? "1001" : _networkPort);
                sw.WriteLine(_networkStatus == null ? "" : _networkStatus);

                sw.WriteLine(_serverMode == null ? "0" : _serverMode);

                // These are the last two values, the 37th and 38th, and both default to "1".
                sw.WriteLine(_requestsMaximum == null ? "1" : _requestsMaximum);
                sw.WriteLine(_requestsPerStation == null ? "1" : _requestsPerStation);

                // Close flushes the buffered lines to disk before the using block disposes the
                // writer.
                sw.Close();
            }
        }
        #endregion
    }
}
