using System;

/// <summary>
/// The start: runs the game from scene 0, one typed command a line, until quit or the end of input.
/// An argument names the file that keeps the saved prefs.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameHost.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null && GameHost.Execute(line))
        {
        }
        GameHost.Quit();
    }
}
