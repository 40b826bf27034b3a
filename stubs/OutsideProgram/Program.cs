// Stand-in for the programs that WindowsGame3 starts but that are not part of it and are not to
// be had here: HighScores.exe, Win.exe and Lose.exe (its sibling programs) and chrome.exe (the
// browser). The build places this one program under those four names beside the game. It writes
// one line naming the name it was started under and the arguments it was given, and ends: it
// opens no address and shows no score, win or loss screen.
using System;

namespace OutsideProgram
{
    static class Program
    {
        static void Main(string[] args)
        {
            string name = Environment.GetCommandLineArgs()[0];
            name = name.Substring(name.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
            Console.WriteLine(name + " (stand-in) started with arguments: " + string.Join(" ", args));
        }
    }
}
