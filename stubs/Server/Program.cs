// Starts the replacement web server: http://127.0.0.1:5080/, or another port given as argument.
using System;
using System.Threading;
using Bradarex.Server;

var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
using var server = new BradarexServer(port);
server.Start();
Console.WriteLine($"Bradarex server listening on {server.Address}");
Thread.Sleep(Timeout.Infinite);
