/*
 * Runs the example through Ecran.Lancer and checks the printed screens for the home menu, the
 * nephron diagram and the home button, which must bring the camera back to its start and leave the
 * menu usable again.
 */
using Xunit;

/// <summary>The home menu, the nephron diagram and the home button's three ways back.</summary>
public class AccueilTests
{
    [Fact]
    public void Demarrage_MontreSeulementLeMenuAccueil()
    {
        var depart = Ecran.Lancer()[0];

        Assert.Equal(new[] { "MenuAccueil" }, depart.Affiches());
        Assert.Equal("", depart["playing"]);
    }

    [Fact]
    public void SchemaNephron_DepuisLAccueil_MontreLAnnotation()
    {
        var ecrans = Ecran.Lancer("SchemaNephron");

        Ecran.Proche(new[] { 0.43, 0.91, -10.1 }, ecrans[1].Position("camera"), 0.05);
        Assert.InRange(ecrans[1].Nombre("fov"), 43, 43.5);
        Assert.Equal(new[] { "BoutonRevenirAccueil", "AnnotationNephron" }, ecrans[1].Affiches());
    }

    [Theory]
    [InlineData("SchemaRein", "SchemaRein", "Panneau_Explication1")]
    [InlineData("FonctionsRein Excretion", "FonctionsRein", "MenuFonctionsReins")]
    [InlineData("SchemaNephron", "SchemaNephron", "AnnotationNephron")]
    public void Accueil_RevientALaMaisonEtLeMenuMarcheDeNouveau(string ecran, string bouton, string panneau)
    {
        // For "SchemaRein" this gives "SchemaRein Accueil SchemaRein": three clicks and four
        // screens, the first being the start screen.
        var clics = $"{ecran} Accueil {bouton}".Split(' ');
        var ecrans = Ecran.Lancer(clics);
        // The screen just after Accueil is the second from last: with three clicks it is
        // ecrans[2], and the last one, ecrans[3], is the screen after the menu button is clicked
        // again.
        var accueil = ecrans[clics.Length - 1];

        Ecran.Proche(ecrans[0].Position("camera"), accueil.Position("camera"), 0.01);
        Assert.InRange(accueil.Nombre("fov"), 59.5, 60);
        Assert.Contains("MenuAccueil", accueil.Affiches());
        Assert.DoesNotContain("BoutonRevenirAccueil", accueil.Affiches());
        Assert.DoesNotContain(panneau, accueil.Affiches());

        Assert.Contains(panneau, ecrans[clics.Length].Affiches());
        Assert.Contains("BoutonRevenirAccueil", ecrans[clics.Length].Affiches());
    }
}
