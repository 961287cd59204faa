// The start: plays the game on commands typed on standard input, until it ends or the game quits.
Host host = new Host();
string line;
while (!host.quit && (line = System.Console.ReadLine()) != null)
    host.Run(line);
