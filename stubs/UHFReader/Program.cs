// The reader stand-in as a program: dotnet run --project stubs/UHFReader -- PORT
// Each line typed is a tag's EPC (24 hex digits), in the field for the next inventory.
using System;
using System.Threading;
using UHFReader;

Reader reader = new Reader(int.Parse(args[0]));
Console.WriteLine("UHF reader stand-in on 127.0.0.1:" + reader.Port + ", firmware V02.15, serial 202612100001");
Console.WriteLine("Type a tag's EPC (24 hex digits) to pass it through the field.");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        reader.PutTag(line.Trim());
    }
    catch (FormatException e)
    {
        Console.WriteLine("Not an EPC: " + e.Message);
    }
}
Thread.Sleep(Timeout.Infinite);
