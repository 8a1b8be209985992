/*
 * Checks the kidney functions through the example's printed screens: the menu, the camera and
 * field of view of each function, the walls' render queue and alpha, the toggles of the particle
 * systems, the reabsorbed particles' paths and the urine's drain; the last test calls Main.Opacity
 * directly on a material.
 */
using Xunit;

/// <summary>The kidney functions: FonctionsRein's buttons and toggles, and Main's zoom inside the nephron.</summary>
public class FonctionsReinTests
{
    [Fact]
    public void FonctionsRein_DepuisLAccueil_MontreLeMenu()
    {
        var ecrans = Ecran.Lancer("FonctionsRein");

        Assert.Equal(new[] { "BoutonRevenirAccueil", "MenuFonctionsReins" }, ecrans[1].Affiches());
        Ecran.Proche(new[] { 0.43, 0.92, -10.5 }, ecrans[1].Position("camera"), 0.05);
    }

    [Fact]
    public void Filtration_RendLesParoisOpaquesEtUnSecondClicNeChangeRien()
    {
        var ecrans = Ecran.Lancer("FonctionsRein", "Excretion", "Filtration", "GlobulesRouges", "Filtration");
        // Screen 0 is the start screen, so after FonctionsRein and Excretion, the first Filtration
        // is screen 3 and the second is screen 5.
        var filtration = ecrans[3];

        // Opaque mode: the alpha left by excretion no longer shows.
        Assert.Matches("^-1/[0-9.]+ -1/[0-9.]+$", filtration["walls"]);
        Ecran.Proche(new[] { 0.31, 0.95, -9.88 }, filtration.Position("camera"), 0.0001);
        Assert.InRange(filtration.Nombre("fov"), 24, 24.5);
        Assert.Equal("Filtration", filtration["title"]);
        Assert.StartsWith("Les capillaires du glomérule", filtration["text"]);
        Assert.Equal(new[] { "BoutonRevenirAccueil", "MenuFonctionsReins", "PanneauExplicationsFonction", "PanneauExplicationParticules", "ParticulesMenuToggle" }, filtration.Affiches());

        // The "> name" lines differ, so they are removed before the two screens are compared as
        // wholes.
        ecrans[4].Remove(">");
        ecrans[5].Remove(">");
        Assert.Equal(ecrans[4], ecrans[5]);
        Assert.Equal("GlobulesRouges", ecrans[5]["playing"]);
    }

    [Fact]
    public void Toggles_DemarrentPuisArretentLeurSysteme()
    {
        // Screens 3 to 5 follow the three starts, and screens 6 to 8 follow the three stops.
        var ecrans = Ecran.Lancer("FonctionsRein", "Filtration", "GlobulesRouges", "GrossesProteines", "ParticulesFiltrees", "GlobulesRouges", "GrossesProteines", "ParticulesFiltrees");

        Assert.Equal("GlobulesRouges", ecrans[3]["playing"]);
        Assert.Equal("GlobulesRouges GrossesProteines", ecrans[4]["playing"]);
        Assert.Equal("GlobulesRouges GrossesProteines ParticulesFiltrees", ecrans[5]["playing"]);
        Assert.Equal("GrossesProteines ParticulesFiltrees", ecrans[6]["playing"]);
        Assert.Equal("ParticulesFiltrees", ecrans[7]["playing"]);
        Assert.Equal("", ecrans[8]["playing"]);
    }

    [Fact]
    public void Reabsorption_ParoisTransparentesEtParticulesSurLeurChemin()
    {
        // GlobulesRouges is started first, so the empty playing line after Reabsorption shows that
        // reabsorption stops the running systems.
        var ecrans = Ecran.Lancer("FonctionsRein", "Filtration", "GlobulesRouges", "Reabsorption");
        var reabsorption = ecrans[4];

        Assert.Equal("3000/0.41569 3000/0.41569", reabsorption["walls"]);
        Ecran.Proche(new[] { 0.43, 0.89, -9.88 }, reabsorption.Position("camera"), 0.0001);
        Assert.InRange(reabsorption.Nombre("fov"), 20, 20.5);
        Assert.Equal("Reabsorption", reabsorption["title"]);
        Assert.Equal("", reabsorption["playing"]);
        Assert.Equal(new[] { "BoutonRevenirAccueil", "MenuFonctionsReins", "PanneauExplicationsFonction", "particule1Reab", "particule2Reab" }, reabsorption.Affiches());
        SurLeChemin(new[] { 0.353, 0.93, -9.4755 }, new[] { 0.365, 0.87, -9.4755 }, reabsorption.Position("particule1Reab"));
        SurLeChemin(new[] { 0.3843, 0.9, -9.451 }, new[] { 0.38, 0.94, -9.46 }, reabsorption.Position("particule2Reab"));
    }

    /// <summary>On the way between its two ends, 45 s into a 3000 s pass.</summary>
    static void SurLeChemin(double[] debut, double[] fin, double[] position)
    {
        // The progress t is taken from y, which changes on both paths (0.93 to 0.87 and 0.9 to
        // 0.94); 45 s of 3000 s gives 0.015.
        var t = (position[1] - debut[1]) / (fin[1] - debut[1]);
        Assert.InRange(t, 0.014, 0.016);
        // The expected x and z are those at the same t, so the particle must lie on the straight
        // line between its ends.
        Ecran.Proche(new[] { debut[0] + t * (fin[0] - debut[0]), position[1], debut[2] + t * (fin[2] - debut[2]) }, position, 0.0001);
    }

    [Fact]
    public void Excretion_MontreLUrineQuiSeVide()
    {
        var ecrans = Ecran.Lancer("FonctionsRein", "Reabsorption", "Excretion");
        var excretion = ecrans[3];

        Assert.Equal("3000/0.27451 3000/0.27451", excretion["walls"]);
        Assert.Contains("Urine", excretion.Affiches());
        // 0.0000002 drained on each of the 45 s of frames.
        Assert.Equal(ecrans[0].Nombre("urine") - 45 * 60 * 0.0000002, excretion.Nombre("urine"), 0.00002);
        Ecran.Proche(new[] { 0.56, 0.95, -9.88 }, excretion.Position("camera"), 0.0001);
        Assert.InRange(excretion.Nombre("fov"), 29.5, 30.5);
        Assert.Equal("Excrétion", excretion["title"]);
    }

    [Fact]
    public void Opacity_AutreModeQueTransparentOuOpaque_LaisseLeMateriau()
    {
        var materiau = new UnityEngine.Material();
        Main.Opacity(materiau, "Transparent");

        // The lowercase name matches neither mode, so the values set by the first call must still
        // be there.
        Main.Opacity(materiau, "transparent");

        Assert.Equal(3000, materiau.renderQueue);
        Assert.Equal(10, materiau.GetFloat("_DstBlend"));
        Assert.Equal(0, materiau.GetFloat("_ZWrite"));
    }
}
