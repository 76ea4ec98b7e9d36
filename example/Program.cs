/*
 * Builds one Level, then for each input line parses a duration and flags, runs the level that long
 * and prints its status. A line that fails to parse prints the expected form and runs nothing. The
 * loop stops on a quit request or at end of input and says which.
 */
using System;
using System.Globalization;

/// <summary>
/// Reads one command a line, "SECONDS [Horizontal=V] [Vertical=V] [Jump] [Dash] [Exit]", holds
/// those inputs for that long, then prints the level's status. Exit or the end of input ends it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Level level = new Level();
        string line;
        while (!UnityEngine.Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0, horizontal = 0, vertical = 0;
            // The first word must be a number of at least 0: "0.5 Horizontal=1 Jump" runs, while
            // "-1" or an empty line is rejected.
            bool jump = false, dash = false, exit = false, readable = words.Length > 0 && Number(words[0], ref seconds) && seconds >= 0;
            for (int i = 1; i < words.Length && readable; i++)
            {
                string word = words[i];
                jump |= word == "Jump";
                dash |= word == "Dash";
                exit |= word == "Exit";
                // Any other word makes the whole line unreadable; a repeated Horizontal= or
                // Vertical= keeps the last value.
                readable = word == "Jump" || word == "Dash" || word == "Exit"
                    || (word.StartsWith("Horizontal=") && Number(word.Substring(11), ref horizontal))
                    || (word.StartsWith("Vertical=") && Number(word.Substring(9), ref vertical));
            }
            if (!readable)
            {
                Console.WriteLine("cannot read \"" + line + "\"; expected SECONDS [Horizontal=V] [Vertical=V] [Jump] [Dash] [Exit]");
                continue;
            }
            level.Run(seconds, horizontal, vertical, jump, dash, exit);
            Console.WriteLine(level.Status());
        }
        Console.WriteLine(UnityEngine.Application.quitRequested ? "quit" : "end of input");
    }

    private static bool Number(string text, ref float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
