// Stand-in for the phone: reads commands from stdin, one per line, and prints the screen after each.
using System;
using FentaNia.Host;

var stdout = Console.Out;
HostOptions options;
try { options = HostOptions.Parse(args); }
catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
var session = Session.Start(options);
stdout.Write(session.Screen());
var echo = Console.IsInputRedirected;
string line;
while ((line = Console.In.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith("#"))
        continue;
    if (echo)
        stdout.WriteLine("> " + line);
    try { stdout.Write(session.Run(line)); }
    catch (Exception e) { stdout.WriteLine("[host] " + e); }
    stdout.Flush();
    if (line == "quit")
        break;
}
session.Dispose();
return 0;
