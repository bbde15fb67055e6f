/*
 * Connects to a networked UHF RFID reader through the RFID_StandardProtocol library and fits it
 * into the DeviceConnection interface. ConnectEthernet opens a socket and stores it in the CS
 * handle that every protocol call takes. It then logs the firmware version and serial number and
 * starts three threading timers: a 200 ms poll that runs EPCMultiTagRead, a 30 s UHFSchedule tick,
 * and a 30 s watchdog that reconnects while Connected is false. Each poll turns four bytes of
 * every buffered tag into hex, raises TagUHF and drops repeats within 30 seconds. A read error
 * calls Disconnect, which stops polling until the watchdog reconnects.
 */
using System;
using System.Collections;
using System.Data;
using System.Timers;
using Timer = System.Threading.Timer;
using DeviceConnections;
using AccessUtils;
using System.Net.Sockets;
using System.Threading;
using DLL;
using RfidApiLib;

namespace UHFConnector
{
    /// <summary>
    /// Each instance owns one socket link to one reader, from a successful ConnectEthernet until
    /// Disconnect closes it. The timers it starts run their callbacks on thread-pool threads, not
    /// on the caller's thread.
    /// </summary>
    public class UHFConnector : DeviceConnection
    {

        #region Private Variables
        /// <summary>
        /// Protocol handle passed first to every rfid_sp call. ConnectEthernet sets its hCom and
        /// sockClient fields after the socket opens, and Disconnect clears its socket.
        /// </summary>
        private hComSocket CS;
        /// <summary>
        /// Poll timer that drives timerTagProcess. It is created on each successful connect, and
        /// Disconnect disposes it and sets it to null.
        /// </summary>
        private Timer timerTagRead; 
        /// <summary>
        /// Filled by Socket_ConnectSocket through its ref argument. Disconnect tests it for null to
        /// decide whether there is a socket to close.
        /// </summary>
        Socket sockClient = null;
        /// <summary>
        /// Protocol object used for every exchange with the reader: connect, inventory, buffer
        /// fetch, version, serial and output port.
        /// </summary>
        RFID_StandardProtocol rfid_sp = new RFID_StandardProtocol();
        RfidApiLib.RfidApi Api = new RfidApiLib.RfidApi();
        /// <summary>
        /// Hex text of the current tag, set by EPCMultiTagRead from ByteToHexStr for each record
        /// before it is compared and raised.
        /// </summary>
        string UStr = "";
        /// <summary>
        /// Re-entry guard for timerTagProcess. Because it is static, it is shared by every
        /// UHFConnector instance, so a poll running on one reader makes ticks on every other reader
        /// skip as well.
        /// </summary>
        protected static bool isRunning = false;
        /// <summary>
        /// Last value passed to TagUHF. An equal tag is not raised again until lastTagReadTime is
        /// more than 30 seconds old, at which point EPCMultiTagRead blanks this field.
        /// </summary>
        private string lastTagRead;
        /// <summary>
        /// Time at which lastTagRead was set. ConnectEthernet starts it one year back, so the first
        /// read after connecting is already outside the 30-second window.
        /// </summary>
        private DateTime lastTagReadTime;
        /// <summary>
        /// Timer that raises UHFSchedule through timerScheduleProcess: first after 5 s, then every
        /// 30 s. It is created and disposed together with timerTagRead.
        /// </summary>
        private Timer timerTagSchedule;
        /// <summary>
        /// Reconnect watchdog that runs checkConnection every 30 s. It is created only on the first
        /// successful connect, and Disconnect does not dispose it, so it keeps retrying
        /// ConnectEthernet after a read error drops the link.
        /// </summary>
        private Timer ping;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Forwards the settings to DeviceConnection, passing false and an empty string for two
        /// base parameters the caller does not supply, then marks both device-type fields as
        /// Unknow. No socket is opened here; ConnectEthernet does that.
        /// </summary>
        public UHFConnector(
            string idDevice,
            string name,
            string location,
            int password,
            string ip,
            int port,
            bool enable,
            int machineNumber,
            bool timeDevice,
            bool accessDevice, 
            bool deleteMovimentsAfterImport,
                bool isIntegrated,
            bool needCardConversion,
            bool needSentTwoCards,
            int numberToAddTwoCards)
            : base(
                idDevice,
                name,
                location,
                password,
                ip,
                port,
                enable,
                machineNumber,
                timeDevice,
                accessDevice,
                false,
                "",
                deleteMovimentsAfterImport,
                isIntegrated,
                needCardConversion,
                needSentTwoCards,
                numberToAddTwoCards)
        {
            _deviceType = DevicesType.Unknow;
            _timeTrackDeviceType = TimeTrackDevicesType.Unknow;
        }

        #endregion

        #region Timer Events

        /// <summary>
        /// Callback of timerTagSchedule, run on a pool thread: raises UHFSchedule with this
        /// reader's id and name. The exception is caught and logged because an unhandled exception
        /// in a threading-timer callback ends the process.
        /// </summary>
        private void timerScheduleProcess(object state)
        {
            try
            {
                UHFSchedule(this, new UHFReaderSchedule(_idDevice, _name));

            }
            catch (Exception ex)
            {
                LogMessage("Error on scheduleTimer_Tick", ex);
            }
        }

        /// <summary>
        /// Callback of the ping timer. It calls ConnectEthernet only while Connected is false, so a
        /// live link is left alone. A successful reconnect creates new poll and schedule timers.
        /// </summary>
        private void checkConnection(object state)
        {
            try
            {
                if (!Connected)
                {
                    ConnectEthernet();
                }

            }
            catch (Exception ex)
            {
                LogMessage("Error on checkConnection", ex);
            }
        }

        /// <summary>
        /// Callback of timerTagRead, fired every 200 ms. A read that takes longer than the period
        /// would overlap the next tick on another pool thread, so ticks that find isRunning set
        /// return at once instead of queuing.
        /// </summary>
        private void timerTagProcess(object state)
        {

            if (!isRunning)
            {
                isRunning = true;
                try
                {

                    EPCMultiTagRead();
                }
                catch (Exception ex)
                {

                    LogMessage("Error on EPC_MultiTagRead_timer_Tick", ex);
                }

                // The flag is cleared after the catch, so a failed read still lets the next tick
                // run.
                isRunning = false;
            }
        }

        /// <summary>
        /// Does the same schedule work as timerScheduleProcess, but with the Elapsed signature of
        /// System.Timers.Timer. Exceptions are logged, not rethrown.
        /// </summary>
        private void scheduleTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                UHFSchedule(this, new UHFReaderSchedule(_idDevice, _name));
            }
            catch (Exception ex)
            {
                LogMessage("Error on scheduleTimer_Tick", ex);
            }
        }

        /// <summary>
        /// Runs a tag read with the System.Timers Elapsed signature. Unlike timerTagProcess, it
        /// neither checks nor sets isRunning.
        /// </summary>
        private void EPC_MultiTagRead_timer_Elapsed(object sender, ElapsedEventArgs e)
        {

            try
            {
                EPCMultiTagRead();
            }
            catch (Exception ex)
            {

                LogMessage("Error on EPC_MultiTagRead_timer_Tick", ex);
            }
        }


        /// <summary>
        /// Schedule handler with the plain EventHandler signature of a Tick event. Its body matches
        /// scheduleTimer_Elapsed.
        /// </summary>
        private void scheduleTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                UHFSchedule(this, new UHFReaderSchedule(_idDevice, _name));
            }
            catch (Exception ex)
            {
                LogMessage("Error on scheduleTimer_Tick", ex);
            }
        }

        /// <summary>
        /// Tag-read handler with the EventHandler signature. Like the Elapsed version, it has no
        /// re-entry guard.
        /// </summary>
        private void EPC_MultiTagRead_timer_Tick(object sender, EventArgs e)
        {

            try
            {
                EPCMultiTagRead();
            }
            catch (Exception ex)
            {

                LogMessage("Error on EPC_MultiTagRead_timer_Tick", ex);
            }
        }

        #endregion

        #region Other methods


        /// <summary>
        /// Asks the reader to inventory tags, fetches the buffered records and raises TagUHF for
        /// each new value. Any exception disconnects the reader, and polling then waits for the
        /// ping timer to reconnect.
        /// </summary>
        private void EPCMultiTagRead() 
        {
            try
            {
                int Recnt, TotalRead;
                int i, j;
                int status;
                int DataAddr;
                int DataLen;
                byte[] UBuffer = new byte[100];
                Recnt = 0;
                TotalRead = 0;
                // 256 records of 512 bytes are allocated on every call and handed to
                // BufferM_GetTagData. Each record gets its own Data array before the library is
                // called.
                BufferData[] BufData = new BufferData[256];
                for (i = 0; i < BufData.Length; i++)
                {
                    BufData[i].Data = new byte[512];
                }

                String S = "";
                // The struct is declared without new, so C# accepts it as an argument only after
                // every field is assigned. The pointers and counts all start at zero. Then bit
                // 0x02 is set in MembankMask, and EpcWordPtr 6 with EpcWordCnt 2 asks for two
                // words from word 6. The reserve, TID and user ranges stay empty.
                WordptrAndLength wordptrAndLength;
                wordptrAndLength.ReserveWordPtr = 0;
                wordptrAndLength.ReserveWordCnt = 0;
                wordptrAndLength.EpcWordPtr = 0;
                wordptrAndLength.EpcWordCnt = 0;
                wordptrAndLength.TidWordPtr = 0;
                wordptrAndLength.TidWordCnt = 0;
                wordptrAndLength.UserWordPtr = 0;
                wordptrAndLength.UserWordCnt = 0;
                wordptrAndLength.MembankMask = 0;
                wordptrAndLength.MembankMask |= 0x02;
                wordptrAndLength.EpcWordPtr = 6;
                wordptrAndLength.EpcWordCnt = 2;
                // Below, DataLen (12) is used as the start offset inside each record, and DataAddr
                // (4) as the number of bytes copied and hex-encoded.
                DataAddr = 4;
                DataLen = 12;

                // Runs the inventory on reader 0xFF. Status 0 means success, and Recnt receives
                // the number of tags reported. A non-zero status or a zero count ends the call
                // with no event and no disconnect.
                status = rfid_sp.GEN2_MultiTagRead(CS, wordptrAndLength, ref Recnt, 0xFF);
                if (status == 0)
                {
                     if (Recnt != 0)
                     {
                        // Fills BufData and puts the record count in TotalRead, which bounds the
                        // loop. A count above 256 would run past BufData and land in the catch,
                        // which disconnects.
                        status = rfid_sp.BufferM_GetTagData(CS, ref TotalRead, BufData, 0xFF);
                        if (status == 0)
                        {
                            j = 0;

                            for (i = 0; i < TotalRead; i++)
                            {
                                S = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}", BufData[i].Data[0], BufData[i].Data[1], BufData[i].Data[2], BufData[i].Data[3], BufData[i].Data[4], BufData[i].Data[5], BufData[i].Data[6], BufData[i].Data[7], BufData[i].Data[8], BufData[i].Data[9], BufData[i].Data[10], BufData[i].Data[11]);
                                // Copies 4 bytes from offset 12 of the record (j stays 0) into
                                // UBuffer. For example, a record whose bytes 12 to 15 are 0x30,
                                // 0x0A, 0xB2 and 0x01 becomes "300AB201" after ByteToHexStr.
                                Array.Copy(BufData[i].Data, DataLen + j, UBuffer, 0, DataAddr);                            
                                UStr = ByteToHexStr(UBuffer, DataAddr);
                                // Zeroes the whole buffer, so the next record's copy starts from
                                // clean bytes.
                                Array.Clear(UBuffer, 0, UBuffer.Length);
                                S = UStr;

                                // Forgets the last tag once 30 seconds have passed since it was
                                // raised, so a tag that stays in the field is reported about every
                                // 30 seconds. Example: a tag raised at 0 s and seen again at 20 s
                                // is dropped; seen at 31 s, it is raised again.
                                if ( lastTagReadTime.AddSeconds(30) < DateTime.Now){
                                    lastTagRead = "";
                                }

                                // Every tag is logged, including repeats that raise no event.
                                LogMessage("EPC: " + S);        


                                // Only a value that differs from the last raised one fires TagUHF.
                                // Only one previous value is kept, so two tags alternating in a
                                // batch (A, B, A) fire on every read.
                                if (S != lastTagRead)
                                {
                                    lastTagRead = S;
                                    lastTagReadTime = DateTime.Now;

                                    TagUHF(this, new TagUHFReceived(
                                        _idDevice, 
                                        S, 
                                        _name));

                                }
                            }
                        }
                    }
               }
            }
            catch (Exception ex)
            {
                // Disconnect runs before the log call, so any read error disposes the poll and
                // schedule timers. Polling stays stopped until checkConnection reconnects.
                Disconnect();
                LogMessage("Error on EPC Multi Tag Read", ex);
            }
        }

        /// <summary>
        /// Opens the socket link. On status 0 it wires the socket into CS, logs reader details,
        /// starts the timers and returns true. On a non-zero status it returns _connected. On an
        /// exception it records ErrorSocketConnection and raises ErrorConnectingDevice.
        /// </summary>
        public override bool ConnectEthernet()
        {
            // Cleared first, so Connected reads false for the whole attempt and stays false if the
            // attempt does not succeed.
            Connected = false;

            try
            {
                LogMessage("UHF: Try connect device ip : " + _ip);
                int status = 0;
                status = SocketConnect();
                LogMessage("status : " + status);

                if (status == 0)
                {
                    _connected = true;
                    Connected = true;

                    // Every protocol call reaches the reader through CS, so its socket must be set
                    // before GetVersion, GetSerialNum and the timers use it.
                    CS.hCom = -1 ;
                    CS.sockClient = sockClient;
                    // Both queries only write to the log. A failure in either is logged and does
                    // not undo the connection.
                    GetVersion(0xff);
                    GetSerialNum(0xff);


                    // First poll after 1 s, then every 200 ms. A new timer is made on each
                    // successful connect; only Disconnect disposes the previous one.
                    timerTagRead = new Timer(timerTagProcess, null, 1000, 200);

                    // First UHFSchedule after 5 s, then every 30 s.
                    timerTagSchedule = new Timer(timerScheduleProcess, null, 5000, 30000);


                    // The null check keeps a single watchdog across reconnects.
                    if (ping == null)
                    {
                        ping = new Timer(checkConnection, null, 30000 , 30000);

                    }                        

                    // Resetting both fields lets the first tag after a connect pass the repeat
                    // filter: the empty value differs from an 8-character tag, and the year-old
                    // time is past the 30-second window.
                    lastTagRead = "";
                    lastTagReadTime = DateTime.Now.AddYears(-1);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Only an exception reaches this point; a plain non-zero status returns without
                // raising the error event.
                _lastError = LastError.ErrorSocketConnection;
                _lastErrorString = GetStringFromLastError() + "\n" + e.Message + "\nSource : " + e.Source;

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));
            }

            return _connected;
        }

        /// <summary>
        /// Fills sockClient through the ref argument, using _ip and _port, and returns the library
        /// status, which ConnectEthernet treats as success when it is 0.
        /// </summary>
        private int SocketConnect()
        {
            return rfid_sp.Socket_ConnectSocket(ref sockClient, _ip, _port);
        }

        /// <summary>
        /// Reads the firmware version as two bytes and logs "V" followed by each byte as two
        /// digits. For example, HVer 2 and LVer 7 give "V02.07".
        /// </summary>
        void GetVersion(int ReaderNum)   //查询固件版本
        {
            byte HVer = 0;
            byte LVer = 0;
            string FVersion="";
            byte RNum;
            // Keeps only the low byte of ReaderNum; both callers pass 0xFF.
            RNum = (byte)(ReaderNum & 0xFF);
            if (0 == rfid_sp.Config_GetLocatorVersion(CS, ref HVer, ref LVer, RNum))
            {
                string sHVer = String.Format("{0:D2}", HVer);
                string sLVer = String.Format("{0:D2}", LVer);
                FVersion = "V" + sHVer + "." + sLVer;
                LogMessage("Reader firmware version: "+ FVersion);
            }
            else
            {
                LogMessage("Get version fail!");
            }
        }

        /// <summary>
        /// Reads 6 parameter bytes from address 0x10 on the reader and logs them as 12 hex
        /// characters. The value is only logged, not stored.
        /// </summary>
        void GetSerialNum(int ReaderNum)
        {
            String Itemstring="";
            byte MemPtr = 0x10;
            byte MemLen = 6;
            byte[] PData = new byte[MemLen];
            byte RNum;
            RNum = (byte)(ReaderNum & 0xFF);
            
            if (0 == rfid_sp.Parameter_GetReader(CS, MemPtr, MemLen, PData, RNum))
            {
                Itemstring = ByteToHexStr(PData, MemLen);

                LogMessage(Itemstring);
                
            }
            else
            {
                LogMessage("Get serial No. fail!");
            }
        }

       /// <summary>
       /// Turns the first arr_len bytes into uppercase hex, two characters per byte with the high
       /// nibble first. It is used for tag values and the serial number.
       /// </summary>
       public static string ByteToHexStr(byte[] byte_arr, int arr_len)
        {
            string str = "";
            try
            {
                for (int i = 0; i < arr_len; i++)
                {
                    char H, L;
                    int temp = byte_arr[i];
                    int H_temp = temp / 16;
                    int L_temp = temp % 16;
                    // '7' is 55 in ASCII, so nibbles 10 to 15 map to 65 to 70, the letters 'A' to
                    // 'F'. Example: 0xA2 is 162, giving H_temp 10 ('A') and L_temp 2 ('2'), so
                    // "A2".
                    if (H_temp >= 0 && H_temp <= 9)
                        H = (char)('0' + H_temp);
                    else
                        H = (char)('7' + H_temp);

                    if (L_temp >= 0 && L_temp <= 9)
                        L = (char)('0' + L_temp);
                    else
                        L = (char)('7' + L_temp);
                    str = str + H + L;
                }
            }
            catch { }
            // Because of the empty catch, an arr_len larger than the array returns the characters
            // built so far, and a null array returns an empty string instead of throwing. arr_len
            // 0 also gives an empty string.
            return str;
        }


        /// <summary>
        /// Closes the socket. Only when the library reports 0 does it dispose the poll and schedule
        /// timers, clear the socket in CS and mark the device disconnected. With no socket, or a
        /// failed close, it returns false and leaves the timers running. The ping timer is never
        /// touched here.
        /// </summary>
        public override bool Disconnect()
        {
            try
            {
                if (sockClient != null)
                {
                    if (rfid_sp.Socket_CloseSocket(sockClient) == 0)
                    {
                        timerTagRead.Dispose();
                        timerTagSchedule.Dispose();
                        timerTagRead = null;
                        timerTagSchedule = null;
                        CS.sockClient = null;
                        _connected = false;
                        Connected = false;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged, recorded as ErrorCannotDisconnect and raised through
                // ErrorConnectingDevice.
                LogMessage("", ex);
                _lastError = LastError.ErrorCannotDisconnect;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }

            
        }

        /// <summary>
        /// Sends nothing to the reader and returns true; the empty try cannot throw.
        /// </summary>
        public override bool Restart(string idDevices)
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                _lastError = LastError.ErrorReestartingDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Sets output port 0x02 on reader 0xFF to level 1 when manualClosing is true, and to 0
        /// otherwise, with no later reset. Returns true when the library reports 0.
        /// </summary>
        public override bool UnlockDoor(
            string idDevices, 
            int delay, 
            int doorNumber, 
            bool manualClosing)
        {
            try
            {

                    byte OutPort = 0;
                    byte OutLevel = 0;

                    OutPort = 0x02;
                    if (manualClosing)
                        OutLevel = 0x01;
                    else
                        OutLevel = 0x00;
                    if (0 == rfid_sp.Config_SetOutPort(CS, OutPort, OutLevel, 0xFF))
                    {
                        LogMessage("set reader outport IO port success. Open");

                        return true;
                    }
                    else
                    {
                        LogMessage("set reader outport IO port failed");

                        return false;
                    
                }

            }
            catch (Exception ex)
            {
                // Failures are logged, recorded as ErrorDisableDevice and raised through
                // ErrorConnectingDevice.
                LogMessage("Error unlock door!", ex);
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }


        /// <summary>
        /// The try throws at once, so every call records ErrorSocketConnection, raises
        /// ErrorConnectingDevice and returns an empty string.
        /// </summary>
        public override string ReadFingerPrint()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorSocketConnection;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return string.Empty;
            }
        }

        /// <summary>
        /// Every call ends in the catch: it records ErrorSocketConnection, raises the error event
        /// and returns a new DataTable with no columns or rows.
        /// </summary>
        public override DataTable ReadFingerPrintZKUSBv10()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorSocketConnection;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return new DataTable();
            }
        }

        /// <summary>
        /// Every call goes through the catch: it records ErrorSocketConnection, raises the error
        /// event and returns false. The UnlockDoor overloads are what drive the reader's output
        /// port.
        /// </summary>
        public override bool SwitchRelay(string idDevice, int doorNumber, bool activate)
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorSocketConnection;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }


        /// <summary>
        /// Every call fails through the catch with ErrorDisableDevice and returns false.
        /// ConnectEthernet sets up the reader without calling it.
        /// </summary>
        public override bool InitSDK()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Records ErrorNoAccessData, the only member here that uses that code, and raises the
        /// error event. No period is sent to the reader.
        /// </summary>
        public override bool SetAccessPeriodOfTime(
            DateTime startTime1, DateTime stopTime1,
            DateTime startTime2, DateTime stopTime2,
            DateTime startTime3, DateTime stopTime3)
        {

            try
            {


                throw new Exception();
            }
            catch
            {

                _lastError = LastError.ErrorNoAccessData;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }


        /// <summary>
        /// Every call records ErrorDisableDevice, raises the error event and returns false.
        /// </summary>
        public override bool RemoveIDFromHashTable(string key)
        {
            try
            {

                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string. The version read by GetVersion on
        /// connect goes only to the log.
        /// </summary>
        public override string FirmwareVersion()
        {
            try
            {

                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return string.Empty;
            }
        }

        /// <summary>
        /// No clock is set: every call raises the error event and returns false.
        /// </summary>
        public override bool SetDeviceTime(int timeZoneGMT)
        {
            try
            {

                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Ends in the catch and returns false. Tag reading runs instead from the timers that
        /// ConnectEthernet starts.
        /// </summary>
        public override bool StartRealTimeReads()
        {
            try
            {

                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Like StartRealTimeReads, it always raises the error event and returns false. Polling is
        /// stopped only by Disconnect.
        /// </summary>
        public override bool StopRealTimeReads()
        {
            try
            {

                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// No serial link is opened. Every call records ErrorDisableDevice, raises the error event
        /// and returns false; ConnectEthernet is the connection path.
        /// </summary>
        public override bool ConnectCOM()
        {
            try
            {
                throw new Exception();

            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }


        /// <summary>
        /// The try throws at once: ErrorDisableDevice, error event, false.
        /// </summary>
        public override bool CancelOperation()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Every call ends in the catch with the error event and returns false.
        /// </summary>
        public override bool StartIdentifyMode()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Enrollment is not sent to the reader: error event, then false.
        /// </summary>
        public override bool StartEnroll(int userId, int fingerID)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }


/// <summary>
/// Five-argument overload. It always reaches the catch, raises the error event and returns false.
/// </summary>
public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword)
{
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
 }

        /// <summary>
        /// The overload with template bytes behaves the same: error event, false.
        /// </summary>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Face data is not sent: every call raises the error event and returns false.
        /// </summary>
        public override bool SetFace(int machineNumber, int dwEnrollNumber,
            int faceIndex, string strFaceData, int length)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }
        /// <summary>
        /// Returns true at once, sending nothing to the reader; the catch cannot be reached.
        /// </summary>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime)
        {
            try
            {

                return true;
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }
/// <summary>
/// The ten-argument overload always goes through the catch, recording ErrorDisableDevice and
/// raising the error event.
/// </summary>
public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
{
   try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}

/// <summary>
/// Raises the error event and returns null, so callers must check for null.
/// </summary>
public override DataTable GetUserInfo(int dwEnrollNumber)
        {


            try
            {

                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return null;
            }

        }

        /// <summary>
        /// Behaves like GetUserInfo: error event, then null.
        /// </summary>
        public override DataTable GetAllUserInfo()


        {

            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return null;
            }
        }
        

        /// <summary>
        /// Raises the error event and returns the table built by
        /// AccessUtils.GenerateUserInformationTable rather than null.
        /// </summary>
        public override DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return AccessUtils.AccessUtils.GenerateUserInformationTable();
            }
        }

        /// <summary>
        /// Raises the error event and returns -1 for any dwInfo.
        /// </summary>
        public override int GetDeviceInfo(int dwInfo)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return -1;
            }
        }


        /// <summary>
        /// No beep is sent: error event, then false.
        /// </summary>
        public override bool Beep(int delayMS)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Returns true without contacting the reader.
        /// </summary>
        public override bool PlaySound(int index)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }


        /// <summary>
        /// Returns true without contacting the reader; there is no display call here.
        /// </summary>
        public override bool ClearLCD()
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Returns true and ignores row, col and text.
        /// </summary>
        public override bool WriteToLCD(int row, int col, string text)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns an empty string.
        /// </summary>
        public override string ProductCode()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return string.Empty;
            }
        }

        /// <summary>
        /// Raises the error event and returns -1 for any dwInfo.
        /// </summary>
        public override int GetDeviceStatus(int dwInfo)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return -1;
            }
        }

        /// <summary>
        /// Raises the error event and returns null. GetNewRecords calls this from its own catch.
        /// </summary>
        public override DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return null;
            }
        }


        /// <summary>
        /// Every call records ErrorDisableDevice, raises the error event and returns false.
        /// </summary>
        public override bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns null.
        /// </summary>
        public override DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            try
            {
                throw new Exception();

            }
            catch
            {

                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return null;
            }
        }


        /// <summary>
        /// Every call ends in the catch and returns false.
        /// </summary>
        public override bool ClearAdministrators()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// No log is cleared on the reader: error event, false.
        /// </summary>
        public override bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }


        /// <summary>
        /// Every call raises the error event and returns false.
        /// </summary>
        public override bool ClearAllData()
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Returns true for both values of enable without touching the reader, so tag polling goes
        /// on either way.
        /// </summary>
        public override bool EnableDevice(bool enable)
        {
            try
            {

                return true;
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Returns void, so a caller sees the failure only through _lastError and the error event.
        /// </summary>
        public override void SetCardNumber(int index, uint cardNumber)
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));
            }
        }

        /// <summary>
        /// Returns true without contacting the reader.
        /// </summary>
        public override bool RefreshData()
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Raises the error event and returns false.
        /// </summary>
        public override bool ReleaseMovimentsOnBuffer()
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }


        /// <summary>
        /// Every call records ErrorDisableDevice and raises the error event.
        /// </summary>
        public override bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds)
        {
            try
            {

                throw new Exception();
            }
            catch
            {

                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }


        /// <summary>
        /// Every call ends in the catch and raises the error event.
        /// </summary>
        public override bool EnableUser(int enrollNumber, bool enable)
        {
            try
            {
                throw new Exception();

            }
            catch
            {

                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }


        }

        /// <summary>
        /// Raises the error event on every call.
        /// </summary>
        public override bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }

        /// <summary>
        /// Every call goes through the catch and raises the error event.
        /// </summary>
        public override bool SetGroupTZ(int groupId, ArrayList timeZoneIds)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }

        /// <summary>
        /// weekTimeZone is not sent; every call raises the error event.
        /// </summary>
        public override bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone)
        {
            try
            {
                throw new Exception();

   
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }

        /// <summary>
        /// Every call records ErrorDisableDevice and raises the error event.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber,
            string name, int password, bool enabled, int privilege,
            uint RFIDCardnumber, int numberOfFingers,
            byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }

        /// <summary>
        /// The overload with scheduleGroup behaves like the one above.
        /// </summary>
        public override bool SetCompleteUserInfo(int enrollNumber,
            string name, int password, bool enabled, int privilege,
            uint RFIDCardnumber, int numberOfFingers,
            byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            try
            {

                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
        }

        /// <summary>
        /// Its catch raises the error event and then calls GetGeneralLogData, which raises it a
        /// second time and returns null. Every call therefore gives two error events and a null
        /// table.
        /// </summary>
        public override DataTable GetNewRecords()
        {
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
        }

        #endregion



/// <summary>
/// The parameterless overload raises the error event on every call.
/// </summary>
public override bool Restart()
{
            try
            {
                throw new Exception();

            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}




/// <summary>
/// Pulses output port 0x02 on reader 0xFF: sets it to 0, waits 1 s, sets it to 1, and if that call
/// reports 0, waits another 1 s and sets it back to 0. The calling thread is blocked for about 2 s.
/// </summary>
public override bool UnlockDoor(int delay, int doorNumber)
{
            try
            {
                    byte OutPort = 0;
                    byte OutLevel = 0;
                    OutPort = 0x02;
                    // The status of this first call is not checked; only the call that sets level
                    // 1 decides the return value.
                    rfid_sp.Config_SetOutPort(CS, OutPort, OutLevel, 0xFF);
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch
                    {

                    }

                    OutLevel = 0x01;
                    if (0 == rfid_sp.Config_SetOutPort(CS, OutPort, OutLevel, 0xFF))
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch
                        {

                        }
                        
                        // This reset to level 0 ends the pulse; its status does not change the
                        // result.
                        OutLevel = 0x00;
                        rfid_sp.Config_SetOutPort(CS, OutPort, OutLevel, 0xFF);
                        LogMessage("set reader outport IO port success. Open");

                        return true;
                    }
                    else
                    {
                        LogMessage("set reader outport IO port failed");

                        return false;
                    }

            }
            catch (Exception ex)
            {
                // Logged as an unlock error, recorded as ErrorDisableDevice and raised through
                // ErrorConnectingDevice.
                LogMessage("unlock door error", ex);
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}




/// <summary>
/// Raises the error event and returns false. Card and tag values come instead from TagUHF during
/// polling.
/// </summary>
public override bool ReadCard()
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
}
/// <summary>
/// None of the day or holiday values are sent; every call records ErrorDisableDevice and raises the
/// error event.
/// </summary>
public override bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3)
{
            try
            {
                throw new Exception();

            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}
/// <summary>
/// Every call ends in the catch and raises the error event.
/// </summary>
public override bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
{
            try
            {
                throw new Exception();

            }
            catch (Exception)
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}

/// <summary>
/// The overload with versionFingerPrint returns true at once without contacting the reader.
/// </summary>
public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint)
{
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorSocketConnection;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
}

/// <summary>
/// Returns true whatever the socket state. The ping timer decides on reconnecting from Connected,
/// not from this method.
/// </summary>
public override bool CheckConnection()
{
    return true;
}

/// <summary>
/// Tags reach callers through TagUHF from the poll timer, not through this method, which raises the
/// error event and returns an empty string.
/// </summary>
public override string ReadTag()
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return "";
            }
}

/// <summary>
/// Nothing is written to a tag: error event, false.
/// </summary>
public override bool WriteTag(string tagNumber)
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
}

/// <summary>
/// Raises the error event and returns null.
/// </summary>
public override byte[] StartEnrollWithReturn(int userId, int fingerID)
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return null;
            }
}

/// <summary>
/// Raises the error event and returns an empty string.
/// </summary>
public override string ReadCardWithReturn()
{
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return "";
            }
}

/// <summary>
/// Raises the error event and returns an empty string. Reader details read at connect time are only
/// logged.
/// </summary>
public override string ReadSystemInfo()
{
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return "";
            }
}

/// <summary>
/// Raises the error event and returns an empty string.
/// </summary>
public override string ReadConfig()
{
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return "";
            }
}

/// <summary>
/// None of the network settings are sent; every call raises the error event.
/// </summary>
public override bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
{
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}


/// <summary>
/// Every call ends in the catch and raises the error event.
/// </summary>
public override bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}

/// <summary>
/// Every call ends in the catch and raises the error event.
/// </summary>
public override bool deleteInbioMultiCard(string index, string group)
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return true;
            }
}

/// <summary>
/// Palm data is not sent: error event, then false.
/// </summary>
public override bool SetPalm(int machineNumber, int dwEnrollNumber,
            int index, string template)
{
            try
            {
                throw new Exception();

            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
}
        /// <summary>
        /// strResult is set before the try, so the out parameter is assigned on every path, as C#
        /// requires. The call then fails through the catch and returns false.
        /// </summary>
        public override bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            strResult = "";
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ErrorDisableDevice;
                _lastErrorString = GetStringFromLastError();

                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(
                    _idDevice,
                    _name,
                    _ip, DateTime.Now,
                    _lastErrorString));

                return false;
            }
        }
    }
}
