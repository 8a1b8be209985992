using UnityEngine;

/// <summary>
/// Handles the home button: raises the flag of the way back from the screen in progress, which
/// Main polls in Update and clears on arrival.
/// </summary>
public class BoutonAccueil : MonoBehaviour
{
    public Camera camera_Objet;

    public static bool RevenirSchemaReinAccueil;
    public static bool RevenirFonctionsReinAccueil;
    public static bool RevenirSchemaNephronReinAccueil;

    public void RevenirAccueil()
    {
        mouvement.InitialiserTempsCameraRetour();

        if (Observations.SchemaReinEncours)
        {
            RevenirSchemaReinAccueil = true;
        }
        else if (FonctionsRein.EnCours)
        {
            // The functions' way back goes from DebutPositionCameraAccueil to
            // FinPositionCameraAccueil, widening from StartfovX: it starts where the camera stands,
            // possibly zoomed inside the nephron, and ends at home, where the menu's move started.
            mouvement.FinPositionCameraAccueil = mouvement.DebutPositionCameraAccueil;
            mouvement.DebutPositionCameraAccueil = camera_Objet.transform.position;
            mouvement.StartfovX = camera_Objet.fieldOfView;

            RevenirFonctionsReinAccueil = true;
            FonctionsRein.EnCours = false;
        }
        else if (SchemaNephron.EnCours)
        {
            RevenirSchemaNephronReinAccueil = true;
        }
    }
}
