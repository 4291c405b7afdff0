// The start: does the host's part of a phone. It hands the app to the stand-in device, which creates
// the app's Application class and opens its launcher screen, then passes typed commands to the
// device, one a line, until `quit` or the end of input, printing what happened after each.
using System;
using Android;

var device = StandInDevice.Launch(typeof(BelriLor.Droid.MainActivity).Assembly);
Console.Write(device.Take());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.Write(device.Command(line));
}
