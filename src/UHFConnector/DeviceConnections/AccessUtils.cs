/*
 * Builds an empty DataTable schema for user records, with sixteen typed columns and no rows, which
 * callers then fill. Each call returns a new table, so callers share no state.
 */
using System.Data;

namespace AccessUtils
{
    public static class AccessUtils
    {
        // The table a device's user reads fill: one row a user, a column for each
        // field that DeviceConnection's user calls take.
        public static DataTable GenerateUserInformationTable()
        {
            DataTable table = new DataTable("UserInformation");
            // Columns are added in this order, so positional access such as row[0] or ItemArray
            // follows it, and reordering shifts every later index.
            table.Columns.Add("EnrollNumber", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Password", typeof(string));
            table.Columns.Add("Privilege", typeof(int));
            table.Columns.Add("Enabled", typeof(bool));
            table.Columns.Add("RFIDCardNumber", typeof(string));
            table.Columns.Add("HasAccess", typeof(bool));
            table.Columns.Add("Group", typeof(string));
            // StartTime and EndTime are plain strings, so the table does no date parsing or
            // checking.
            table.Columns.Add("StartTime", typeof(string));
            table.Columns.Add("EndTime", typeof(string));
            table.Columns.Add("RfidCustomID", typeof(int));
            table.Columns.Add("ScheduleGroup", typeof(int));
            table.Columns.Add("NumberOfFingers", typeof(int));
            table.Columns.Add("FingerPrints", typeof(byte[]));
            table.Columns.Add("Faces", typeof(byte[]));
            table.Columns.Add("Palms", typeof(string));
            return table;
        }
    }
}
