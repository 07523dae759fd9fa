// Starts the game in the console host: settings as key=value arguments, one action a line on
// standard input, and what the screen shows after each.
using System;

Host host = new Host(args);
Console.WriteLine(host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
	host.Run(line.Trim());
	Console.WriteLine(host.Screen());
}
