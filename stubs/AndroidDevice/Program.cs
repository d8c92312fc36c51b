// The phone stand-in: starts the app, then reads one command a line from standard input
// (tap N, type N text, pick N index, swipe N index, js N value, refresh, back, menu, answer text, quit).
// An optional argument is the folder for the app's files: the same folder again is the same install.
using System;
using System.IO;
using Bradarex.AndroidDevice;

var device = AndroidDevice.Start(Console.Out, args.Length > 0 ? Directory.CreateDirectory(args[0]).FullName : null);
string line;
while (!device.HasQuit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine($"> {line}");
    device.Run(line);
}
