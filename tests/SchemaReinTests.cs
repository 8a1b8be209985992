using System.Linq;
using Xunit;

/// <summary>The kidney diagram: Observations, PartieDuRein and Main's view coroutines.</summary>
public class SchemaReinTests
{
    static readonly string[] Parties = { "Capsule", "Cortex", "VeineRenale", "ArtereRenale", "Pyramide", "Uretere" };
    // The example scene's exploded positions and camera positions.
    static readonly double[][] Eclatees = { new[] { -0.9, 0, 0 }, new[] { -0.45, 0, 0 }, new[] { 0.7, 0.35, 0 }, new[] { 0.7, -0.2, 0 }, new[] { 0, 0, 0.3 }, new[] { 0.45, -0.85, 0 } };
    static readonly double[] CameraSchema = { 0, 0.5, -8.5 };
    static readonly double[] CameraVue2 = { 0, 0.5, -8 };

    static void PartiesA(System.Collections.Generic.Dictionary<string, string> ecran, double[][] positions)
    {
        for (var i = 0; i < Parties.Length; i++)
        {
            Ecran.Proche(positions[i], ecran.Position(Parties[i]), 0.001);
        }
    }

    static double[][] Depart(System.Collections.Generic.Dictionary<string, string> ecran) => Parties.Select(partie => ecran.Position(partie)).ToArray();

    [Fact]
    public void SchemaRein_DepuisLAccueil_MontreLaVue1()
    {
        var ecrans = Ecran.Lancer("20", "SchemaRein");

        Ecran.Proche(CameraSchema, ecrans[1].Position("camera"), 0.05);
        Assert.Equal(new[] { "BoutonRevenirAccueil", "BoutonChangerVue", "Panneau_Explication1" }, ecrans[1].Affiches());
        PartiesA(ecrans[1], Depart(ecrans[0]));

        // The move takes its 10 s: halfway from home after 5 s.
        Ecran.Proche(new[] { 0, 0.75, -9.25 }, Ecran.Lancer("5", "SchemaRein")[1].Position("camera"), 0.01);
    }

    [Fact]
    public void ChangerVue_EnVue1_SepareEtTourneLesParties()
    {
        var ecrans = Ecran.Lancer("SchemaRein", "ChangerVue");

        Ecran.Proche(CameraVue2, ecrans[2].Position("camera"), 0.01);
        PartiesA(ecrans[2], Eclatees);
        Assert.All(Parties, partie => Assert.True(ecrans[2].Angle(partie) > ecrans[1].Angle(partie)));
        Assert.Equal(new[] { "BoutonRevenirAccueil", "BoutonChangerVue", "Panneau_Explication2" }, ecrans[2].Affiches());

        // The separation takes its 30 s after the camera's 10 s: halfway after 25 s.
        Ecran.Proche(new[] { -0.45, 0, 0 }, Ecran.Lancer("SchemaRein", "25", "ChangerVue")[2].Position("Capsule"), 0.01);
    }

    [Fact]
    public void ChangerVue_EnVue2_RassembleLesPartiesEtRevientALaVue1()
    {
        var ecrans = Ecran.Lancer("SchemaRein", "ChangerVue", "ChangerVue");

        PartiesA(ecrans[3], Depart(ecrans[0]));
        Ecran.Proche(ecrans[1].Position("camera"), ecrans[3].Position("camera"), 0.01);
        Assert.Equal(new[] { "BoutonRevenirAccueil", "BoutonChangerVue", "Panneau_Explication1" }, ecrans[3].Affiches());

        // The camera's 10 s start once the parts' 30 s and a 0.2 s pause are over: halfway after 35.2 s.
        var miChemin = Ecran.Lancer("SchemaRein", "ChangerVue", "35.2", "ChangerVue")[3].Position("camera");
        Ecran.Proche(new[] { 0, 0.505, -8.265 }, miChemin, 0.01);
    }
}
