using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Runs the example in a fresh process (the scripts keep their state in static fields) and reads
/// each screen that it prints.
/// </summary>
static class Ecran
{
    public static List<Dictionary<string, string>> Lancer(params string[] clics)
    {
        var demarrage = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        demarrage.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        foreach (var clic in clics)
        {
            demarrage.ArgumentList.Add(clic);
        }
        using var processus = Process.Start(demarrage);
        var sortie = processus.StandardOutput.ReadToEnd();
        var erreurs = processus.StandardError.ReadToEnd();
        processus.WaitForExit();
        Assert.True(processus.ExitCode == 0, erreurs);

        var ecrans = new List<Dictionary<string, string>>();
        foreach (var ligne in sortie.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            if (ligne.StartsWith("> "))
            {
                ecrans.Add(new Dictionary<string, string> { [">"] = ligne.Substring(2) });
            }
            else
            {
                var separation = ligne.IndexOf(": ", StringComparison.Ordinal);
                ecrans[^1][ligne.Substring(0, separation)] = ligne.Substring(separation + 2).TrimEnd();
            }
        }
        // A number sets the seconds run after the clicks that follow it, and prints no screen.
        Assert.Equal(clics.Count(clic => !double.TryParse(clic, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) + 1, ecrans.Count);
        return ecrans;
    }

    public static string[] Affiches(this Dictionary<string, string> ecran) => ecran["shown"].Split(' ', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>The (x, y, z) at the start of a line's value.</summary>
    public static double[] Position(this Dictionary<string, string> ecran, string nom)
    {
        var valeur = ecran[nom];
        return valeur.Substring(1, valeur.IndexOf(')') - 1).Split(", ").Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>The number after a kidney part's position: its z angle.</summary>
    public static double Angle(this Dictionary<string, string> ecran, string partie) =>
        double.Parse(ecran[partie].Substring(ecran[partie].IndexOf(')') + 2), CultureInfo.InvariantCulture);

    public static double Nombre(this Dictionary<string, string> ecran, string nom) => double.Parse(ecran[nom], CultureInfo.InvariantCulture);

    public static void Proche(double[] attendu, double[] obtenu, double tolerance)
    {
        var distance = Math.Sqrt(attendu.Zip(obtenu, (a, b) => (a - b) * (a - b)).Sum());
        Assert.True(distance <= tolerance, $"({string.Join(", ", obtenu)}) is {distance} from ({string.Join(", ", attendu)})");
    }
}
