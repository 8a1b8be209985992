/*
 * Drives the kidney functions menu of a Unity scene. The home button stores a camera path in
 * mouvement, hides the home menu and raises the flag for the move. The filtration, reabsorption
 * and excretion buttons each stop the three particle systems, store a new camera target and raise
 * the interior camera flag. They also restyle the first two children of Main.nephronTemp, show or
 * hide Main.UrineTemp and deactivate this object. Static flags record the active mode, so pressing
 * the current mode again does nothing and pressing another mode clears the rest.
 */
using System.Reflection.Emit;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class FonctionsRein : MonoBehaviour
{
    /// <summary>
    /// Camera whose current position and field of view seed each camera move stored in mouvement.
    /// </summary>
    public Camera camera_Objet;
    /// <summary>
    /// Set true by FonctionsReins once the move to the functions menu has been queued.
    /// </summary>
    public static bool EnCours;
    public static bool Camera;

    /// <summary>
    /// Mode flags; exactly one is true after any mode button has run, and each guards its own
    /// method against repeats.
    /// </summary>
    public static bool filtration;
    public static bool reabsorption;
    public static bool excretion;

    public GameObject GlobuleRouges;
    public GameObject GrossesProteines;
    public GameObject ParticulesFiltrees;

    /// <summary>
    /// Static copies of the inspector particle objects; they stay null until Start has run.
    /// </summary>
    public static GameObject GlobuleRougesTemp;
    public static GameObject GrossesProteinesTemp;
    public static GameObject ParticulesFiltreesTemp;

    /// <summary>
    /// Reabsorption particles; Filtration hides them, and Reabsorption gives them start and end
    /// points.
    /// </summary>
    public GameObject Particule1Reab;
    public GameObject Particule2Reab;

    public GameObject MenuAccueil;
    /// <summary>
    /// Camera position of the kidney functions menu, given by the scene.
    /// </summary>
    public Vector3 PositionCameraFonctionsReins;

   
    /// <summary>
    /// Copies the inspector references into the static fields, so the mode methods and the instance
    /// toggles stop or play the same particle systems.
    /// </summary>
    private void Start()
    {
        GrossesProteinesTemp = GrossesProteines;
        GlobuleRougesTemp = GlobuleRouges;
        ParticulesFiltreesTemp = ParticulesFiltrees;
      
    }

    /// <summary>
    /// The home menu's kidney functions button: queues the camera move to the functions menu, which
    /// Main shows on arrival.
    /// </summary>
    public void FonctionsReins()
    {
        // Both path endpoints are stored before the timer is initialised and the
        // CameraFonctionsReins flag is raised.
        mouvement.DebutPositionCameraAccueil = camera_Objet.transform.position;
        mouvement.FinPositionCameraAccueil = PositionCameraFonctionsReins;
        mouvement.InitialiserTempsCamera();
        MenuAccueil.SetActive(false);

        mouvement.CameraFonctionsReins = true;
        EnCours = true;
    }

    /// <summary>
    /// Switches to filtration; it is the only mode that leaves the nephron materials opaque.
    /// </summary>
    public void Filtration()
    {
        if (!filtration)
        {
            // Sets the two nephron materials back to opaque, which undoes the transparency left by
            // the other two modes.
            Main.Opacity(Main.nephronTemp.transform.GetChild(0).GetComponent<Renderer>().material, "Opaque");
            Main.Opacity(Main.nephronTemp.transform.GetChild(1).GetComponent<Renderer>().material, "Opaque");

            // Stops the particles from the previous mode before the camera moves.
            GlobuleRougesTemp.GetComponent<ParticleSystem>().Stop();
            GrossesProteinesTemp.GetComponent<ParticleSystem>().Stop();
            ParticulesFiltreesTemp.GetComponent<ParticleSystem>().Stop();
            Main.UrineTemp.SetActive(false);

            mouvement.DebutPositionCamera = camera_Objet.transform.position;
            // The three modes use the same camera height range and z of -9.88 and differ mainly in
            // x (0.31, 0.43, 0.56).
            mouvement.FinPositionCamera = new Vector3(0.31f, 0.95f, -9.88f);
            mouvement.StartfovX = camera_Objet.fieldOfView;
            // The menu object hides itself before the move starts.
            gameObject.SetActive(false);
            mouvement.InitialiserTempsCamera();

            Particule1Reab.SetActive(false);
            Particule2Reab.SetActive(false);

            mouvement.CameraInterieurFonctionsReins = true;
            filtration = true;
            reabsorption = false;
            excretion = false;
        }
    }
    /// <summary>
    /// Switches to reabsorption, making the nephron semi-transparent so the moving particles stay
    /// visible.
    /// </summary>
    public void Reabsorption()
    {
        if (!reabsorption)
        {
            GlobuleRougesTemp.GetComponent<ParticleSystem>().Stop();
            GrossesProteinesTemp.GetComponent<ParticleSystem>().Stop();
            ParticulesFiltreesTemp.GetComponent<ParticleSystem>().Stop();
            Main.UrineTemp.SetActive(false);

            mouvement.DebutPositionCamera = camera_Objet.transform.position;
            mouvement.FinPositionCamera = new Vector3(0.43f, 0.89f, -9.88f);
            mouvement.StartfovX = camera_Objet.fieldOfView;
            gameObject.SetActive(false);
            mouvement.InitialiserTempsCamera();
            // Both particle paths are stored before InitialiserParticulesReab is called.
            mouvement.DebutPositionParticule1Reab = new Vector3(0.353f, 0.93f, -9.4755f);
            mouvement.FinPositionParticule1Reab = new Vector3(0.365f, 0.87f, -9.4755f);
            mouvement.DebutPositionParticule2Reab = new Vector3(0.3843f, 0.9f, -9.451f);
            mouvement.FinPositionParticule2Reab = new Vector3(0.38f, 0.94f, -9.46f);
            mouvement.InitialiserParticulesReab();

            Main.Opacity(Main.nephronTemp.transform.GetChild(0).GetComponent<Renderer>().material, "Transparent");
            // Opacity switches the mode, and the colour's alpha then sets how see-through the
            // material is.
            Main.nephronTemp.transform.GetChild(0).GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.41568628f);
            Main.Opacity(Main.nephronTemp.transform.GetChild(1).GetComponent<Renderer>().material, "Transparent");
            Main.nephronTemp.transform.GetChild(1).GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.41568628f);


            mouvement.CameraInterieurFonctionsReins = true;

            reabsorption = true;
            filtration = false;
            excretion = false;
        }
    }
    /// <summary>
    /// Switches to excretion; it uses a lower alpha than reabsorption and is the only mode that
    /// shows the urine object.
    /// </summary>
    public void Excretion()
    {
        if (!excretion)
        {
            GlobuleRougesTemp.GetComponent<ParticleSystem>().Stop();
            GrossesProteinesTemp.GetComponent<ParticleSystem>().Stop();
            ParticulesFiltreesTemp.GetComponent<ParticleSystem>().Stop();

            Main.Opacity(Main.nephronTemp.transform.GetChild(0).GetComponent<Renderer>().material, "Transparent");
            Main.nephronTemp.transform.GetChild(0).GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.27450982f);
            Main.Opacity(Main.nephronTemp.transform.GetChild(1).GetComponent<Renderer>().material, "Transparent");
            Main.nephronTemp.transform.GetChild(1).GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.27450982f);

            mouvement.DebutPositionCamera = camera_Objet.transform.position;
            mouvement.FinPositionCamera = new Vector3(0.56f, 0.95f, -9.88f);
            mouvement.StartfovX = camera_Objet.fieldOfView;
            gameObject.SetActive(false);
            mouvement.InitialiserTempsCamera();

            mouvement.CameraInterieurFonctionsReins = true;
            // The other modes hide this object, so it is visible only while excretion is active.
            Main.UrineTemp.SetActive(true);

            excretion = true;
            reabsorption = false;
            filtration = false;
        }
    }

    /// <summary>
    /// UI toggle handler that plays the red blood cell particles when true and stops them when
    /// false; a mode change stops them again.
    /// </summary>
    public void ToggleGlobuleRouge(bool active)
    {
        if (active)
        {
            GlobuleRouges.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            GlobuleRouges.GetComponent<ParticleSystem>().Stop();
        }
    }

    /// <summary>
    /// Same play or stop pattern for the large protein particles.
    /// </summary>
    public void ToggleGrossesProteines(bool active)
    {
        if (active)
        {
            GrossesProteines.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            GrossesProteines.GetComponent<ParticleSystem>().Stop();
        }
    }

    /// <summary>
    /// Same play or stop pattern for the filtered particles.
    /// </summary>
    public void ToggleParticulesFiltrees(bool active)
    {
        if (active)
        {
            ParticulesFiltrees.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            ParticulesFiltrees.GetComponent<ParticleSystem>().Stop();
        }
    }
}
