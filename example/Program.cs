// Starts the game: its first argument is the PlayerPrefs file, then one command a line on the
// standard input until quit, the end of the input or the game's own Quit.
Game.Launch(args.Length > 0 ? args[0] : "playerprefs.txt");
while (Game.Run(System.Console.ReadLine() ?? "quit")) { }
