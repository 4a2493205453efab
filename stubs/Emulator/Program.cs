// The emulator: starts the app as the phone would, then runs one command a line from standard input
using System;

var phone = new Emulator.Phone();
string line;
while((line = Console.ReadLine()) != null)
{
	string output = phone.Run(line);
	if(output == null)
		Console.Error.WriteLine("can't read: " + line);
	else if(output != "")
		Console.WriteLine(output);
}
