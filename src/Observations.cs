using UnityEngine;

/// <summary>
/// Handles the kidney diagram: the home menu's button that moves the camera to the diagram, and
/// BoutonChangerVue, which goes between view 1 (the whole kidney) and view 2 (its parts separated).
/// Main polls the static flags in Update.
/// </summary>
public class Observations : MonoBehaviour
{
    public Camera camera_Objet;
    public GameObject MenuAccueil;
    public GameObject BoutonChangerVue;
    public GameObject Panneau_Explication1;
    public GameObject Panneau_Explication2;

    /// <summary>
    /// Camera positions of the diagram's first view and of its second view, given by the scene.
    /// </summary>
    public Vector3 PositionCameraSchemaRein;
    public Vector3 PositionCameraVue2;

    /// <summary>
    /// "vue1" or "vue2"; never null, since Main calls vue.Equals on every frame.
    /// </summary>
    public static string vue = "vue1";
    public static bool SchemaReinEncours;
    public static bool vue1CameraBool;
    public static bool vue2CameraBool;

    public void SchemaRein()
    {
        mouvement.DebutPositionCameraAccueil = camera_Objet.transform.position;
        mouvement.FinPositionCameraAccueil = PositionCameraSchemaRein;
        mouvement.InitialiserTempsCamera();
        MenuAccueil.SetActive(false);
        mouvement.CameraSchemaReinBool = true;
    }

    /// <summary>
    /// The button and the current view's panel stay hidden until Main shows them again at the end
    /// of the move.
    /// </summary>
    public void ChangerVue()
    {
        BoutonChangerVue.SetActive(false);

        if (vue.Equals("vue1"))
        {
            Panneau_Explication1.SetActive(false);

            mouvement.DebutPositionCamera = camera_Objet.transform.position;
            mouvement.FinPositionCamera = PositionCameraVue2;
            mouvement.InitialiserTempsCamera();
            mouvement.InitialiserPosition();

            vue2CameraBool = true;
            vue = "vue2";
        }
        else
        {
            Panneau_Explication2.SetActive(false);

            mouvement.InitialiserPosition();
            mouvement.InitialiserTempsCameraRetour();

            vue1CameraBool = true;
            vue = "vue1";
        }
    }
}
