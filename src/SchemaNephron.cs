using UnityEngine;

/// <summary>
/// Handles the home menu's nephron-diagram button: queues the camera move to the nephron and
/// records that the diagram is in progress.
/// </summary>
public class SchemaNephron : MonoBehaviour
{
    public Camera camera_Objet;
    public GameObject MenuAccueil;

    /// <summary>
    /// Camera position of the nephron diagram, given by the scene.
    /// </summary>
    public Vector3 PositionCameraSchemaNephron;

    public static bool EnCours;

    public void AfficherSchemaNephron()
    {
        mouvement.DebutPositionCameraAccueil = camera_Objet.transform.position;
        mouvement.FinPositionCameraAccueil = PositionCameraSchemaNephron;
        mouvement.InitialiserTempsCamera();
        MenuAccueil.SetActive(false);

        mouvement.CameraSchemaNephronBool = true;
        EnCours = true;
    }
}
