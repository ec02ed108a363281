using System;
using UnityEngine;

// Starts the game at Splash and reads commands, one a line, until the input ends.
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        PlayerPrefs.sFile = "PlayerPrefs.txt";
        Host.Start("Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Host.Command(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }
}
