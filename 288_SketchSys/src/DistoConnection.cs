/*
 * Runs a serial-port link to a laser measuring device on two background threads and turns its
 * replies into events. Setting ConnectionEnabled to true starts OpenConnection, which waits on
 * _connectedEvent, tries port names through FindComPort and OpenPort, and keeps a port whose reply
 * to the version query begins with "13". It then starts GetMeasurement, which reads lines and
 * raises error messages, measurements converted by ParseResponse into sketch units, or key
 * presses. CheckStatus and its timer probe the open port and, after a failed write, reset the
 * shared state so the connection thread searches again, while Cleanup stops both threads and
 * closes the port.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Threading;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    /// <summary>
    /// Connects with Alrinor Disto laser meter.
    /// No external link is used since there is supposedly one disto for each computer.
    /// </summary>

    public class DistoConnection : IDisposable
    {
        /// <summary>
        /// Subscribers added through ReceivedMeasurementEvent land on this same invocation list, so
        /// either event name works; SendMeasurementEvent raises only this one.
        /// </summary>
        public event ReceivedMeasurementDelegate _receivedMeasurementEvent;
        public event ReceivedMeasurementDelegate ReceivedMeasurementEvent
        {
            add { _receivedMeasurementEvent += value; }
            remove { _receivedMeasurementEvent -= value; }
        }

        /// <summary>
        /// Raised by SendMessageEvent for every status line, including each raw line read from the
        /// port.
        /// </summary>
        public event ReceivedMessageDelegate ReceivedMessageEvent;
        /// <summary>
        /// Raised with the value from ParseKeyResponse, which is -1 when parsing failed.
        /// </summary>
        public event ReceivedKeyDelegate ReceivedKeyEvent;

        /// <summary>
        /// Shared by both threads and the status check; ClosePort and the lost-connection path set
        /// it to null, and SendCommand and GetResponse catch the exception a null port then causes.
        /// </summary>
        private SerialPort _serialPort;
        /// <summary>
        /// Created anew by each CheckStatus call that finds a writable port; Cleanup only unhooks
        /// its Tick handler.
        /// </summary>
        private DispatcherTimer _checkDisconnectTimer;

        private Thread _connectionThread;
        private Thread _measurementThread;

        /// <summary>
        /// Stop flags polled by the thread loops and also checked by the event senders, which stay
        /// silent while either is set; measurement events check only the measurement flag.
        /// </summary>
        private bool _killMeasurementThread;
        private bool _killConnectionThread;
        /// <summary>
        /// Set when a write probe fails so the next pass of OpenConnection waits five seconds
        /// before scanning ports.
        /// </summary>
        private bool _lostConnection;

        /// <summary>
        /// Milliseconds: every event sender sleeps SHORT_REST, and ONE_SEC is the port read and
        /// write timeout.
        /// </summary>
        private const int SHORT_REST = 100;
        private const int ONE_SEC = 1000;

        /// <summary>
        /// Six bytes filled in the constructor and sent by FindComPort to each port it opens.
        /// </summary>
        private readonly byte[] _versionQuery = new byte[6];


        #region Connection

        /// <summary>
        /// Static, so these locks are shared by every instance of the class, not only this one.
        /// </summary>
        private static readonly object _syncCommPort = new object();
        private static readonly object _syncClosePort = new object();
        private static readonly object _syncEnableConnection = new object();
        private static readonly object _syncEvent = new object();


        /// <summary>
        /// For outside subscribers to be informed of connection status.
        /// </summary>

        public ConnectStatus ConnectionStatus { get; set; }
        /// <summary>
        /// Gate for the connection thread: starts unsignaled, is Set to let OpenConnection run a
        /// port search, and is Reset after a successful search so the loop blocks in WaitOne until
        /// a lost connection, ConnectionEnabled or KillConnectionThread signals it again.
        /// </summary>
        private ManualResetEvent _connectedEvent = new ManualResetEvent(false);

        /// <summary>
        /// Connection event args for easy passing of information about the
        /// current connection event.
        /// </summary>
        public class ConnectEventArgs : EventArgs
        {
            /// <summary>
            /// Carries the converted measurement; SendMeasurementEvent never raises it with -1.
            /// </summary>
            public ConnectEventArgs(int measurement)
            {
                Measurement = measurement;
            }

            public int Measurement { get; private set; }
        }

        public class MessageEventArgs : EventArgs
        {
            public MessageEventArgs(string message)
            {
                Message = message;
            }

            public string Message { get; private set; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(int key)
            {
                Key = key;
            }

            public int Key { get; private set; }
        }


        /// <summary>
        /// Delegate information for the connectState enum
        /// </summary>
        public enum ConnectStatus
        {
            /// <summary>
            /// GetMeasurement keeps looping only while the status is Connected; Cleanup and the
            /// lost-connection path both set Connecting.
            /// </summary>
            DisConnected,
            Connected,
            Connecting
        }


        /// <summary>
        /// For outside subscribers to be informed of incomming measurements.
        /// </summary>
        public delegate void ReceivedMeasurementDelegate(object sender, ConnectEventArgs e);
        public delegate void ReceivedMessageDelegate(object sender, MessageEventArgs e);
        public delegate void ReceivedKeyDelegate(object sender, KeyEventArgs e);



        public DistoConnection()
        {
            // Four ASCII characters followed by carriage return (13) and line feed (10), the same
            // terminator every command built in this class ends with.
            _versionQuery[0] = Convert.ToByte('N');
            _versionQuery[1] = Convert.ToByte('0');
            _versionQuery[2] = Convert.ToByte('0');
            _versionQuery[3] = Convert.ToByte('N');
            _versionQuery[4] = 13;
            _versionQuery[5] = 10;
        }


        ~DistoConnection()
        {
            // Runs only when Dispose was not called; Dispose(false) drops the port reference
            // without closing it and leaves the wait handle alone.
            Dispose(false);
        }

        private void ClosePort()
        {
            lock (_syncClosePort)
            {
                if (_serialPort != null)
                {
                    // The reference is cleared after the try even when Close throws, so later
                    // calls see no port and do nothing.
                    try
                    {
                        _serialPort.Close();
                        SendMessageEvent("Connection closed");
                    }
                    catch (Exception e)
                    {
                        string msg = "Win32 error - " + e;
                        SendMessageEvent(msg);
                    }

                    _serialPort = null;
                }
            }
        }
        public void Cleanup()
        {
            // Order matters: the measurement thread that reads _serialPort is stopped first, then
            // the connection thread so it cannot open a new port, and only then is the port
            // closed.
            KillMeasurementThread();
            KillConnectionThread();
            ClosePort();
            // Leaving the status at Connecting rather than Connected means a GetMeasurement loop
            // still running would exit on its next check.
            ConnectionStatus = ConnectStatus.Connecting;

            _measurementThread = null;
            _connectionThread = null;
            // Flags are cleared only after both threads are gone and their references dropped, so
            // a later ConnectionEnabled = true starts fresh threads whose loops actually run.
            _killConnectionThread = false;
            _killMeasurementThread = false;

            // Only the Tick handler is removed; the timer itself keeps its running state.
            if (_checkDisconnectTimer != null)
            {
                _checkDisconnectTimer.Tick -= CheckStatusTimer;
            }
        }

        private void KillMeasurementThread()
        {
            // Polls every SHORT_REST; the counter allows 51 waits, so the thread gets about 5.1
            // seconds to see the flag and leave before Abort is tried, and any exception from
            // Abort is swallowed.
            _killMeasurementThread = true;

            if (_measurementThread != null)
            {
                int x = 0;
                while (_measurementThread.IsAlive)
                {
                    Thread.Sleep(SHORT_REST);
                    x++;
                    if (x <= 50)
                    {
                        continue;
                    }

                    try
                    {
                        _measurementThread.Abort();
                    }
                    catch (Exception)
                    {
                    }

                    break;
                }
            }
        }

        private void KillConnectionThread()
        {
            _killConnectionThread = true;
            // Setting the event wakes a connection thread blocked in WaitOne so it can see the
            // flag; otherwise the wait loop below would run until the Abort after about 5.1
            // seconds.
            _connectedEvent.Set();
            if (_connectionThread != null)
            {
                int x = 0;
                while (_connectionThread.IsAlive)
                {
                    Thread.Sleep(SHORT_REST);
                    x++;
                    if (x <= 50)
                    {
                        // continue until x = 50
                        continue;
                    }

                    try
                    {
                        _connectionThread.Abort();
                    }
                    catch (Exception)
                    {
                    }

                    break;
                }
            }
        }

        private void SendMeasurementEvent(int measurement)
        {
            lock (_syncEvent)
            {
                // The handler list is read inside _syncEvent and -1, the parse failure value, is
                // dropped. After subscribers run, a five-byte command is written without waiting
                // for a reply. The nested SendMessageEvent takes _syncEvent again on the same
                // thread, which works because C# locks are reentrant.
                ReceivedMeasurementDelegate measurementEvent = _receivedMeasurementEvent;

                if ((measurement != -1) && (measurementEvent != null) && (!_killMeasurementThread))
                {
                    ConnectEventArgs eventArgs = new ConnectEventArgs(measurement);
                    SendMessageEvent("In SendMeasurementEvent, sending measurement");
                    measurementEvent(this, eventArgs);

                    byte[] command = {
                                         Convert.ToByte('c'),
                                         Convert.ToByte('f'),
                                         Convert.ToByte('m'),
                                         13,
                                         10
                                     };

                    SendCommand(command, false);
                }

                Thread.Sleep(SHORT_REST);
            }
        }

        private void SendMessageEvent(string message)
        {
            // Every status message costs the calling thread 100 ms while holding _syncEvent, which
            // paces the loops: a failed read in GetMeasurement spends at least 300 ms in messages
            // on top of the read timeout.
            lock (_syncEvent)
            {
                ReceivedMessageDelegate messageEvent = ReceivedMessageEvent;

                if (messageEvent != null && !_killConnectionThread && !_killMeasurementThread)
                {
                    MessageEventArgs eventArgs = new MessageEventArgs(message);
                    messageEvent(this, eventArgs);
                }

                Thread.Sleep(SHORT_REST);
            }
        }

        private void SendKeyEvent(int key)
        {
            lock (_syncEvent)
            {
                // Unlike measurements, a key value of -1 from a failed parse is still raised.
                ReceivedKeyDelegate linkEstablishedEvent = ReceivedKeyEvent;
                if (linkEstablishedEvent != null && !_killConnectionThread && !_killMeasurementThread)
                {
                    KeyEventArgs eventArgs = new KeyEventArgs(key);
                    linkEstablishedEvent(this, eventArgs);
                }

                Thread.Sleep(SHORT_REST);
            }
        }

        private void OpenConnection()
        {
            while (!_killConnectionThread)
            {
                _connectedEvent.WaitOne();

                if (_killConnectionThread)
                {
                    break;
                }

                // After a lost connection the thread waits five seconds before the next scan.
                if (_lostConnection)
                {
                    SendMessageEvent("Connection lost, sleeping...");
                    Thread.Sleep(5000);
                    _lostConnection = false;
                }

                SendMessageEvent("Looking...");
                // On success the gate is Reset so the next pass blocks in WaitOne, and the
                // measurement thread reads the port FindComPort left open; on failure the gate
                // stays set and the loop scans again straight away.
                if (FindComPort())
                {
                    ConnectionStatus = ConnectStatus.Connected;
                    _connectedEvent.Reset();
                    _measurementThread = new Thread(GetMeasurement) { Name = "Disto Measurement", IsBackground = true };
                    _measurementThread.Start();
                    Thread.Sleep(1000);
                }

                SendMessageEvent(ConnectionStatus == ConnectStatus.Connected ?
                    "Connection Established!" :
                    "Unable to establish connection");
            }
        }

        /// <summary>
        /// CheckSerialPortConnectionStatus returns false only when an open port accepted the test
        /// write, so the 10-second polling timer starts only in that case; a DispatcherTimer raises
        /// Tick on the Dispatcher of the thread that created it.
        /// </summary>
        public void CheckStatus()
        {
            // check to see if the connection message was cleared, if not,
            // keep polling every 10 seconds
            if (!CheckSerialPortConnectionStatus())
            {
                _checkDisconnectTimer = new DispatcherTimer();
                _checkDisconnectTimer.Interval = new TimeSpan(0, 0, 0, 0, 10000);
                _checkDisconnectTimer.Tick += CheckStatusTimer;
                _checkDisconnectTimer.Start();
            }
        }

        /// <summary>
        /// Polling stops on the first tick where the check returns true: no open port, or a failed
        /// write that has already started a reconnect.
        /// </summary>
        private void CheckStatusTimer(object sender, EventArgs e)
        {
            // stop the timer if we have connection, otherwise keep polling
            if (CheckSerialPortConnectionStatus())
            {
                StopDisconnectionTimer();
            }
        }

        public void StopDisconnectionTimer()
        {
            if ((_checkDisconnectTimer != null) && _checkDisconnectTimer.IsEnabled)
            {
                _checkDisconnectTimer.Stop();
            }
        }

        private bool CheckSerialPortConnectionStatus()
        {
            // Returns true when there is no open port or when the test write failed, and false
            // when the write succeeded.
            if ((_serialPort == null) || (!(_serialPort.IsOpen)))
            {
                return true;
            }

            bool checkConnection = false;

            try
            {
                _serialPort.Write("Testing signal\r\n");
            }
            catch (Exception)
            {
                checkConnection = true;
            }


            // On failure the shared state is reset for a new search: the measurement loop is told
            // to stop, the lost flag adds the five-second wait, and Set plus ConnectionEnabled =
            // true wake the existing connection thread or start one if none exists.
            if (checkConnection)
            {
                SendMessageEvent("Received interrupt signal, connection was lost");
                if (_serialPort != null)
                {
                    _serialPort.Close();
                }

                _serialPort = null;
                ConnectionStatus = ConnectStatus.Connecting;
                _killMeasurementThread = true;
                _lostConnection = true;
                _connectedEvent.Set();
                ConnectionEnabled = true;

                return true;
            }

            return false;
        }

        private bool FindComPort()
        {
            // Clears the measurement stop flag first so the measurement thread started after a
            // successful search enters its loop.
            _killMeasurementThread = false;
            bool first = true;
            String[] deviceNames = SerialPort.GetPortNames();

            // Ports are tried in the order GetPortNames returns them; the first port whose version
            // reply starts with "13" stays open and ends the search, and every other opened port
            // is closed again.
            foreach (string s in deviceNames)
            {
                if (_killConnectionThread)
                {
                    break;
                }

                string deviceName = s;
                SendMessageEvent("Trying " + deviceName);
                if (OpenPort(deviceName))
                {
                    SendMessageEvent("Connected to " + deviceName);
                    Thread.Sleep(1000);

                    // SendCommand returns null on a write failure, an empty reply or an "@E" error
                    // reply, so such ports fall through to closing.
                    string response = SendCommand(_versionQuery, true); //Get version
                    if (response != null)
                    {
                        string code = response.Substring(0, 2);
                        if (String.Compare(code, "13") == 0)
                        {
                            byte[] command =
                            {
                                Convert.ToByte('s'),
                                Convert.ToByte('m'),
                                Convert.ToByte(' '),
                                Convert.ToByte('1'),
                                13,
                                10
                            };
                            // The follow-up command is sent without reading a reply, and the port
                            // stays in _serialPort for the measurement thread.
                            SendCommand(command, false);

                            // We found the Disto so, return
                            return true;
                        }

                        SendMessageEvent("Unexpected response \"" + response + "\"received");
                    }

                    SendMessageEvent("Closing Connection");
                    ClosePort();
                    SendMessageEvent("Connection closed");
                }

                Thread.Sleep(SHORT_REST);

                if (first)
                {
                    first = false;
                }
            }
            return false;
        }

        private bool OpenPort(string deviceName)
        {
            // Opens at 9600 baud, 8 data bits, no parity and one stop bit with one-second
            // timeouts, so a silent device makes ReadLine in GetResponse throw after a second
            // instead of blocking; _serialPort is replaced only when Open succeeds.
            SerialPort portHolder;
            //Open port
            try
            {
                //9600 baud, no parity, 1 stop bit
                portHolder = new SerialPort(deviceName, 9600, Parity.None, 8, StopBits.One);
                portHolder.ReadTimeout = ONE_SEC;
                portHolder.WriteTimeout = ONE_SEC;
                portHolder.Open();
            }
            catch (Exception e)
            {
                string msg = "Win32 error - " + e;
                SendMessageEvent(msg);
                return false;
            }

            _serialPort = portHolder;
            return true;
        }

        //This program could have an error that if the DISTO was disconnect before the application was closed, the port
        //would still be open.
        public string SendCommand(byte[] command, bool getResponse)
        {
            // Only the write is inside _syncCommPort; the reply is read after the lock is
            // released. A null _serialPort makes Write throw, which is caught like any other write
            // failure and returns null.
            lock (_syncCommPort)
            {
                //Send command
                try
                {
                    _serialPort.Write(command, 0, command.Length);
                }
                catch (Exception e)
                {
                    SendMessageEvent("Win32 error - " + e);
                    return null;
                }
            }
            if (!getResponse)
            {
                return null;
            }

            //Get response
            string buffer = GetResponse();
            if (string.IsNullOrEmpty(buffer))
            {
                SendMessageEvent("Received null response during connection attempt");
                return null;
            }

            // A reply starting with "@E" is reported through GetDistoErrorMessage and turned into
            // null; any other nonempty reply is returned as GetResponse trimmed it.
            if (buffer.Length >= 2)
            {
                string code = buffer.Substring(0, 2);
                if (string.Compare(code, "@E") == 0)
                {
                    string error = GetDistoErrorMessage(buffer);
                    string msg = "Disto error - " + error;
                    SendMessageEvent(msg);
                    return null;
                }
            }
            return buffer;
        }

        private void GetMeasurement()
        {
            SendMessageEvent("Starting measurement thread");
            // Loops while the stop flag is clear and the status is Connected, so Cleanup, the
            // lost-connection path or KillMeasurementThread ends it once the current read returns.
            while (!_killMeasurementThread && ConnectionStatus == ConnectStatus.Connected)
            {
                SendMessageEvent("Waiting on event...");
                string buffer = GetResponse();

                // Null or short lines, including read timeouts, are skipped, which keeps the
                // four-character prefix test below in range.
                if (buffer == null || buffer.Length < 4)
                {
                    SendMessageEvent("Failed to received response, continuing...");
                    continue;
                }

                // check for "@E xxx", error form
                if (string.Compare(buffer.Substring(0, 2), "@E") == 0)
                {
                    string str = GetDistoErrorMessage(buffer);
                    string errStr = "Disto error - " + str;
                    SendMessageEvent(errStr);
                }
                // Make sure this is a distance
                else if (String.Compare(buffer.Substring(0, 4), "31..") == 0)
                {
                    int measurement = ParseResponse(buffer);
                    SendMessageEvent("Sending measurement message");
                    SendMeasurementEvent(measurement);
                }
                else if (String.Compare(buffer.Substring(0, 6), "5000..") == 0) // keyboard button pressed
                {
                    SendMessageEvent("Sending key message");
                    int key = ParseKeyResponse(buffer);
                    SendKeyEvent(key);
                }
            }

            // Reached only when the loop condition fails; lines that matched none of the prefixes
            // above were dropped without an event.
            SendMessageEvent("Measurement thread exiting");
        }

        private string GetResponse()
        {
            // ReadLine blocks until a line ending arrives or the one-second ReadTimeout passes; a
            // timeout, a closed port or a null _serialPort all throw into the catch, so callers
            // get null for every failure. The raw line is echoed as a message before trimming.
            try
            {
                string buffer;

                // When we are starting up, this seems to be our blocker. If the app closed 
                // off while this returns incomplete or partial info, we get a zero back,
                // which borks the code. I tried to have it handle the Read() exception 
                // thrown from DiscardOutBuffer but i got a crash anyway.
                if ((buffer = _serialPort.ReadLine()) == null)
                {
                    SendMessageEvent("GetResponse returned Null.");
                    return null;
                }

                SendMessageEvent(buffer);
                return buffer.Trim();
            }
            catch (Exception e)
            {
                SendMessageEvent("Win32 error - " + e);
            }

            return null;
        }

        private int ParseKeyResponse(string response)
        {
            // Reads the eight characters starting at index 7 as an integer; a short line or
            // non-digit text throws, and that is caught and returned as -1.
            try
            {
                SendMessageEvent("Converting key response");
                int val = Convert.ToInt32(response.Substring(7, 8));
                return val;
            }
            catch (Exception)
            {
                SendMessageEvent("Caught converting key exception");
                return -1;
            }
        }

        private int ParseResponse(string response)
        {
            // The character at index 5 selects the format: 0, 4, 5 and 6 are metric, 1 decimal
            // feet, 2 decimal inches, 3 standard inches, and 8 and 9 standard feet. Digit 7
            // returns -1, as does a non-digit, which is caught. Only this type read is guarded by
            // the try.
            int type;

            try
            {   // Cool but has no use unless we want to check for things like beam tilt
                SendMessageEvent("Converting type");
                type = Convert.ToInt32(response.Substring(5, 1));
            }
            catch (Exception)
            {
                SendMessageEvent("Caught converting type exception");
                return -1;
            }

            switch (type)
            {
                case 0:
                case 4:
                case 5:
                case 6:
                    {
                        return ReadMetric(response, type);
                    }
                case 1:
                    {
                        return ReadDecimalFeet(response);
                    }
                case 2:
                    {
                        return ReadDecimalInches(response);
                    }
                case 3:
                    {
                        return ReadStandardInches(response);
                    }
                case 8:
                case 9:
                    {
                        SendMessageEvent("Reading standard feet");
                        return ReadStandardFeet(response);
                    }
            }

            return -1;
        }

        private int ReadStandardFeet(string readBuffer)
        {
            // Feet come from four characters at index 7, inches from two at index 11, and a
            // two-character value at index 13 is halved with integer division to give sixteenths;
            // fields "0012", "05" and "08" build 12' 5 4/16", and an odd value such as 07 becomes
            // 3/16.
            int feet = Convert.ToInt32(readBuffer.Substring(7, 4));
            int inch = Convert.ToInt32(readBuffer.Substring(11, 2));
            int sixteenth = Convert.ToInt32(readBuffer.Substring(13, 2));

            string measurement = feet + "' " + inch + " " + sixteenth / 2 + "/16\"";
            SendMessageEvent("Getting sketch units");
            return GetStandardSketchUnits(measurement);
        }

        private int ReadDecimalFeet(string readBuffer)
        {
            // Six characters from index 7 form the whole part and two from index 13 the fraction,
            // so "000012" and "50" give 12.5 and the text 12.5'; if TryParse fails, result stays 0
            // and 0' is converted.
            string meas = "";
            meas += readBuffer.Substring(7, 6);
            meas += ".";
            meas += readBuffer.Substring(13, 2);

            double result = 0.0;

            double.TryParse(meas, out result);
            string measurement = result + @"'";
            return (GetStandardSketchUnits(measurement));
        }

        private int ReadDecimalInches(string readBuffer)
        {
            // Seven characters from index 7 plus one decimal digit from index 14: "0000123" and
            // "4" give 123.4 and the text 123.4".
            string meas = "";
            meas += readBuffer.Substring(7, 7);
            meas += ".";
            meas += readBuffer.Substring(14, 1);

            double result = 0.0;

            double.TryParse(meas, out result);
            string measurement = result + @"""";
            return (GetStandardSketchUnits(measurement));
        }

        private int ReadStandardInches(string readBuffer)
        {
            // Six characters of whole inches from index 7 and a two-character value from index 13,
            // halved as sixteenths: "000030" and "12" give 30 6/16".
            int inch = Convert.ToInt32(readBuffer.Substring(7, 6));
            int sixteenth = Convert.ToInt32(readBuffer.Substring(13, 2));
            string measurement = inch + " " + sixteenth / 2 + "/16\"";
            return (GetStandardSketchUnits(measurement));
        }

        private static int ReadMetric(string readBuffer, int type)
        {
            string meas;
            // Type 5 splits the number into six whole digits and two decimals, and the other
            // metric types into five and three; type 0 with "12345678" from index 7 gives
            // "12345.678". The int cast truncates the converted value toward zero.
            if (type == 5)
            {
                meas = readBuffer.Substring(7, 6);
                meas += ".";
                meas += readBuffer.Substring(13, 2);
            }
            else
            {
                meas = readBuffer.Substring(7, 5);
                meas += ".";
                meas += readBuffer.Substring(12, 3);
            }

            SktUnitConvert cnvrt = new SktUnitConvert(true);
            double result;
            cnvrt.MakeMetricUnit(meas, out result);
            return ((int)result);
        }

        private int GetStandardSketchUnits(string measurement)
        {
            // The assembled text goes to SktUnitConvert built with false (ReadMetric uses true),
            // and its out value is returned.
            SktUnitConvert cnvrt = new SktUnitConvert(false);
            SendMessageEvent("Making unit");
            int result;
            cnvrt.MakeUnit(measurement, out result);
            return (result);
        }

        private static string GetDistoErrorMessage(string error)
        {
            // omitting the error code @E
            // format is @E <> XXX where XXX is a number with leading zeros!!!
            int errorCode = Convert.ToInt32(error.Substring(2, 3));

            // Codes not listed here give "Unknown error".
            switch (errorCode)
            {
                case 203: return "Invalid command or invalid parameter";
                case 204: return "Dimension error";
                case 221: return "Parity error";
                case 222: return "UART buffer overflow";
                case 223: return "UART framing error";
                case 224: return "Receive buffer overflow";
                case 240: return "Data transmission not confirmed (within the expected time)";
                case 241: return "[cfm] � Command received but not expected";
                case 242: return "BLUETOOTH module not ready";
                case 243: return "General communication error with the internal BLUETOOTH module";
                case 244: return "On/Off � key pressed (during an established BLUETOOTH link)";
                case 245: return "2nd � Function Key pressed (but no BLUETOOTH connection exist)";
                case 251: return "Battery voltage to low";
                case 252: return "Temperature too high";
                case 253: return "Temperature too low";
                case 255: return "Receiver signal too low";
                case 256: return "Receiver signal too high";
                case 257: return "Too much ambient light";
                case 260: return "Moving target (pointing with shaky hands)";
                case 272: return "Internal measuring module error";
                case 273: return "Internal measuring module error";
                case 274: return "Internal measuring module error";
                case 275: return "Internal measuring module error";
                case 279: return "Internal measuring module error";
                case 285: return "EEPROM:   BT section checksum error";
                case 286: return "Internal measuring module error";
                case 287: return "EEPROM:  HMI section checksum error";
                case 288: return "Internal measuring module error";
                case 289: return "EEPROM:  DMC section checksum error";
                case 290: return "Internal measuring module error";
                case 294: return "Display overflow";
            }

            return "Unknown error";
        }
        #endregion

        public void Dispose()
        {
            // Dispose(true) releases the wait handle, and SuppressFinalize stops the finalizer
            // from running Dispose(false) again.
            Dispose(true); // Dispose of resources held by this instance.
            GC.SuppressFinalize(this); // Suppress finalization of this instance.
        }

        /// <summary>
        /// If disposing is true, it was called explicitly and we should dispose managed objects.
        /// If disposing is false, it was called by the finalizer and we shouldn't reference other objects.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Neither path stops the threads or closes the port; Cleanup is the method that does
            // those.
            if (disposing && _connectedEvent != null)
            {
                _connectedEvent.Dispose(); // Dispose managed-object references.
                _connectedEvent = null;
            }

            _serialPort = null;
        }

        /// <summary>
        /// Allow the caller to enable or disable the serial connection.
        /// </summary>
        [Browsable(false)]
        public bool ConnectionEnabled
        {
            set
            {
                // The lock keeps concurrent enable and disable calls, including the one from the
                // lost-connection path, from starting two connection threads.
                lock (_syncEnableConnection)
                {
                    if (value)
                    {
                        // With no connection thread the gate is Set before the thread starts, so
                        // its first WaitOne passes and a search begins at once; the caller then
                        // sleeps one second while holding the lock.
                        if (_connectionThread == null)
                        {
                            _connectedEvent.Set();
                            ConnectionStatus = ConnectStatus.Connecting;
                            _connectionThread = new Thread(OpenConnection) { Name = "Disto Connection", IsBackground = true };
                            _connectionThread.Start();
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            // With a thread already running, only a Connecting status opens the
                            // gate again, so enabling while Connected does nothing.
                            if (ConnectionStatus == ConnectStatus.Connecting)
                            {
                                _connectedEvent.Set();
                            }
                        }
                    }
                    else
                    {
                        // Cleanup clears both stop flags, which is why this closing message is
                        // still delivered.
                        Cleanup();
                        SendMessageEvent("Connection closed");
                    }
                }
            }
        }
    }

}
