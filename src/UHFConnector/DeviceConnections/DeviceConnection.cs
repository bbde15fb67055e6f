using System;
using System.Collections;
using System.Data;

namespace DeviceConnections
{
    public enum DevicesType { Unknow }

    public enum TimeTrackDevicesType { Unknow }

    public enum LastError
    {
        ErrorSocketConnection,
        ErrorCannotDisconnect,
        ErrorReestartingDevice,
        ErrorDisableDevice,
        ErrorNoAccessData
    }

    // A device the access-control host drives: the host creates one per device,
    // subscribes to its events with += and calls the operations below.
    public abstract class DeviceConnection
    {
        protected string _idDevice;
        protected string _name;
        protected string _ip;
        protected int _port;
        protected bool _connected;
        protected DevicesType _deviceType;
        protected TimeTrackDevicesType _timeTrackDeviceType;
        protected LastError _lastError;
        protected string _lastErrorString;

        // Raised by the device as X(this, args): each starts with an empty handler,
        // so raising one that nobody subscribed to does nothing.
        public EventHandler<DeviceConnErrorEventArgs> ErrorConnectingDevice = delegate { };
        public EventHandler<TagUHFReceived> TagUHF = delegate { };
        public EventHandler<UHFReaderSchedule> UHFSchedule = delegate { };

        // The host keeps the settings that no device class reads (location, password,
        // machine number, import and card options) in its own device record.
        protected DeviceConnection(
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
            bool useCommKey,
            string commKey,
            bool deleteMovimentsAfterImport,
            bool isIntegrated,
            bool needCardConversion,
            bool needSentTwoCards,
            int numberToAddTwoCards)
        {
            _idDevice = idDevice;
            _name = name;
            _ip = ip;
            _port = port;
        }

        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        public string GetStringFromLastError()
        {
            switch (_lastError)
            {
                case LastError.ErrorSocketConnection: return "Error on the socket connection to the device";
                case LastError.ErrorCannotDisconnect: return "Cannot disconnect from the device";
                case LastError.ErrorReestartingDevice: return "Error restarting the device";
                case LastError.ErrorDisableDevice: return "Error disabling the device";
                default: return "The device has no access data";
            }
        }

        protected void LogMessage(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + _name + " (" + _ip + "): " + message);
        }

        protected void LogMessage(string message, Exception ex)
        {
            LogMessage(message + ": " + ex.Message);
        }

        public abstract bool ConnectEthernet();
        public abstract bool Disconnect();
        public abstract bool Restart(string idDevices);
        public abstract bool UnlockDoor(string idDevices, int delay, int doorNumber, bool manualClosing);
        public abstract string ReadFingerPrint();
        public abstract DataTable ReadFingerPrintZKUSBv10();
        public abstract bool SwitchRelay(string idDevice, int doorNumber, bool activate);
        public abstract bool InitSDK();
        public abstract bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3);
        public abstract bool RemoveIDFromHashTable(string key);
        public abstract string FirmwareVersion();
        public abstract bool SetDeviceTime(int timeZoneGMT);
        public abstract bool StartRealTimeReads();
        public abstract bool StopRealTimeReads();
        public abstract bool ConnectCOM();
        public abstract bool CancelOperation();
        public abstract bool StartIdentifyMode();
        public abstract bool StartEnroll(int userId, int fingerID);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes);
        public abstract bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length);
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime);
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime);
        public abstract DataTable GetUserInfo(int dwEnrollNumber);
        public abstract DataTable GetAllUserInfo();
        public abstract DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm);
        public abstract int GetDeviceInfo(int dwInfo);
        public abstract bool Beep(int delayMS);
        public abstract bool PlaySound(int index);
        public abstract bool ClearLCD();
        public abstract bool WriteToLCD(int row, int col, string text);
        public abstract string ProductCode();
        public abstract int GetDeviceStatus(int dwInfo);
        public abstract DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate);
        public abstract bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber);
        public abstract DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);
        public abstract bool ClearAdministrators();
        public abstract bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate);
        public abstract bool ClearAllData();
        public abstract bool EnableDevice(bool enable);
        public abstract void SetCardNumber(int index, uint cardNumber);
        public abstract bool RefreshData();
        public abstract bool ReleaseMovimentsOnBuffer();
        public abstract bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds);
        public abstract bool EnableUser(int enrollNumber, bool enable);
        public abstract bool SetUserGroup(int enrollNumber, string idGroup, int userGroup);
        public abstract bool SetGroupTZ(int groupId, ArrayList timeZoneIds);
        public abstract bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates);
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates);
        public abstract DataTable GetNewRecords();
        public abstract bool Restart();
        public abstract bool UnlockDoor(int delay, int doorNumber);
        public abstract bool ReadCard();
        public abstract bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3);
        public abstract bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId);
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint);
        public abstract bool CheckConnection();
        public abstract string ReadTag();
        public abstract bool WriteTag(string tagNumber);
        public abstract byte[] StartEnrollWithReturn(int userId, int fingerID);
        public abstract string ReadCardWithReturn();
        public abstract string ReadSystemInfo();
        public abstract string ReadConfig();
        public abstract bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port);
        public abstract bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5);
        public abstract bool deleteInbioMultiCard(string index, string group);
        public abstract bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template);
        public abstract bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult);
    }
}
