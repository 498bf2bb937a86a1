using System;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- &lt;data folder&gt; [scene]. Reads one command a line and
/// prints the screen after each.
/// </summary>
public static class Programm
{
    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("Aufruf: dotnet run --project example -- <Datenordner> [Szene]");
            return 2;
        }
        Spiel.Starten(args[0], args.Length > 1 ? args[1] : "KampfSzene");
        Console.Write(Spiel.Bildschirm());
        string zeile;
        while ((zeile = Console.ReadLine()) != null)
        {
            if (zeile.Trim() == "")
                continue;
            Console.WriteLine("> " + zeile);
            string antwort = Spiel.Befehl(zeile);
            if (antwort != "")
                Console.WriteLine(antwort);
            Console.Write(Spiel.Bildschirm());
        }
        Spiel.Beenden();
        return 0;
    }
}
