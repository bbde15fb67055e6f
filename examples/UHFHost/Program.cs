// The host's part, and no more: dotnet run --project examples/UHFHost -- IP PORT
// Creates the connector, subscribes to its events, connects, opens the door for each tag
// and disconnects when Enter is pressed.
using System;

UHFConnector.UHFConnector reader = new UHFConnector.UHFConnector(
    "1", "UHF reader", "Entrance", 0, args[0], int.Parse(args[1]), true, 1, false, true, false, false, false, false, 0);
reader.TagUHF += (sender, e) =>
{
    Console.WriteLine("Host: tag " + e.Tag + " on " + e.Name + ", opening the door");
    reader.UnlockDoor(3, 1);
};
reader.UHFSchedule += (sender, e) => Console.WriteLine("Host: schedule of " + e.Name + " (" + e.IdDevice + ")");
reader.ErrorConnectingDevice += (sender, e) => Console.WriteLine("Host: error on " + e.Name + ": " + e.Error);
if (!reader.ConnectEthernet())
{
    Console.WriteLine("Host: could not connect to " + args[0] + ":" + args[1]);
    return 1;
}
Console.WriteLine("Host: connected; press Enter to disconnect");
Console.ReadLine();
reader.Disconnect();
return 0;
