/*
 * Drives the kidney scene's camera moves, part movements, particle paths and urine fill: Update
 * polls static flags from other classes on every frame and starts one coroutine per raised flag.
 * Each coroutine lerps the camera, the parts or the particles between start and end values held in
 * mouvement, adding deltaTime each frame to an elapsed-time field there. On passing 98 or 99
 * percent, the camera moves show their panels and clear a flag. Several moves share one timer:
 * DebutTempsCamera for moves out and DebutTempsCameraRetour for moves back. Each move therefore
 * needs its mouvement Initialiser call first, or it starts where the last one stopped.
 * DemarrerCoroutine keeps one running copy per coroutine method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Main : MonoBehaviour
{
    public GameObject rein;
    public GameObject nephron;
    public GameObject Urine;
    /// <summary>
    /// Static copies of the three inspector objects, set in Start, so other classes can reach them
    /// without a reference to this component; they stay null until Start has run.
    /// </summary>
    public static GameObject reinTemp;
    public static GameObject nephronTemp;
    public static GameObject UrineTemp;

    /// <summary>
    /// Replaced in Start by the material of Urine's renderer; AnimationExcretionUrine reads and
    /// writes its _Fill value.
    /// </summary>
    public Material UrineMaterial;
    public Camera camera_Objet;

    public GameObject BoutonChangerVue;
    public GameObject Panneau_Explication1;
    public GameObject Panneau_Explication2;
    public GameObject Exercices_Annotation;

    public GameObject MenuFonctionsReins;
    public GameObject PanneauExplicationsFonction;
    public TextMeshProUGUI TitreFonction, TexteExplicationsFonction;

    public GameObject PanneauExplicationParticules;
    public GameObject ParticulesMenuToggle;
    public GameObject GrosseProteines;
    public GameObject GlobulesRouges;
    public GameObject ParticulesFiltrees;

    public GameObject MenuAccueil;
    public GameObject BoutonRevenirAccueil;
    public GameObject AnnotationNephron;

    public GameObject particule1Reab;
    public GameObject particule2Reab;

    private bool isRotating;
    private float startMousePosition;
    private float percentage;
    public float speed = 10;
    /// <summary>
    /// Both RotationRein and tournerElementsRein add deltaTime to DebutTemps and divide it by
    /// FinTemps. With 20000, tournerElementsRein reaches 360 degrees only after 20000 seconds of
    /// steps, which is 0.018 degrees per second.
    /// </summary>
    private float DebutTemps;
    private float FinTemps = 20000;

    private float pourcentageAngle;
    private float angleValue;

    public Vector3 DebutRotation;
    public Vector3 FinRotation;

    private float lerpX;
    private float lerpY;
    private float lerpZ;
    /// <summary>
    /// Last field of view computed by any move. FonctionsReinDeplacerCamera writes it to the camera
    /// even on a step where none of its three branches set it.
    /// </summary>
    private float lerpValue;

    void Start()
    {
        reinTemp = rein;
        nephronTemp = nephron;
        UrineTemp = Urine;

        UrineMaterial = Urine.GetComponent<Renderer>().material;

        Urine.SetActive(false);
        AnnotationNephron.SetActive(false);
        BoutonChangerVue.SetActive(false);
        Exercices_Annotation.SetActive(false);
        MenuFonctionsReins.SetActive(false);
        Panneau_Explication1.SetActive(false);
        Panneau_Explication2.SetActive(false);
        PanneauExplicationsFonction.SetActive(false);
        PanneauExplicationParticules.SetActive(false);

        GrosseProteines.GetComponent<ParticleSystem>().Stop();
        GlobulesRouges.GetComponent<ParticleSystem>().Stop();
        ParticulesFiltrees.GetComponent<ParticleSystem>().Stop();
        ParticulesMenuToggle.SetActive(false);

        BoutonRevenirAccueil.SetActive(false);

        particule1Reab.SetActive(false);
        particule2Reab.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The flags are polled on every frame, and DemarrerCoroutine starts a coroutine only when
        // no copy of it is running, so each animation adds deltaTime to its shared static timer
        // once per frame; the flags are cleared on arrival to stop new moves starting.
        if (Observations.vue.Equals("vue2") && Observations.SchemaReinEncours)
        {
            // This is requested on every frame while view 2 is selected. Once the move is done,
            // each new copy finds both timers at their ends and falls straight through to the next
            // stage, so tournerElementsRein keeps taking one step per frame.
            DemarrerCoroutine(DeplacerCameraVue2());           
        }
        else if (Observations.vue.Equals("vue1") && Observations.SchemaReinEncours)
        {
            // Once the parts are back, a new copy finds its timer at the end, and its 0.2 s wait
            // keeps the type tracked, so a fresh copy starts about every 0.2 s rather than every
            // frame.
            DemarrerCoroutine(RetourDeplacerElementsReins());
        }

        if(mouvement.CameraSchemaReinBool)
        {
            DemarrerCoroutine(SchemaReinDeplacerCamera());
        }

        if(mouvement.CameraFonctionsReins)
        {
            DemarrerCoroutine(MenuFonctionsReinDeplacerCamera());
        }

        if(BoutonAccueil.RevenirSchemaReinAccueil)
        {
            DemarrerCoroutine(SchemaReinDeplacerRetourAccueil());
        }

        if(BoutonAccueil.RevenirFonctionsReinAccueil)
        {
            DemarrerCoroutine(MenuFonctionsReinDeplacerCameraRetour());
        }

        // All three branches start the same method. DemarrerCoroutine keys on the method, so at
        // most one copy runs even when more than one function flag is set.
        if(FonctionsRein.filtration && mouvement.CameraInterieurFonctionsReins)
        {
            DemarrerCoroutine(FonctionsReinDeplacerCamera());
        }

        if (FonctionsRein.reabsorption && mouvement.CameraInterieurFonctionsReins)
        {
            DemarrerCoroutine(FonctionsReinDeplacerCamera());
        }

        if (FonctionsRein.excretion && mouvement.CameraInterieurFonctionsReins)
        {
            DemarrerCoroutine(FonctionsReinDeplacerCamera());
        }

        // Nothing here clears reabsorption, so the particles keep looping while it stays set.
        if (FonctionsRein.reabsorption)
        {
            // Each particle runs in its own coroutine with its own timer, so the two are tracked
            // separately.
            DemarrerCoroutine(DeplacerParticule1());
            DemarrerCoroutine(DeplacerParticule2());
        }

        if(FonctionsRein.excretion)
        {
            DemarrerCoroutine(AnimationExcretionUrine());
        }

        if(SchemaNephron.EnCours && mouvement.CameraSchemaNephronBool)
        {
            // Both flags must hold; SchemaNephronCamera clears CameraSchemaNephronBool near its
            // end, which stops these requests.
            DemarrerCoroutine(SchemaNephronCamera());
        }

        if(BoutonAccueil.RevenirSchemaNephronReinAccueil)
        {
            DemarrerCoroutine(SchemaNephronCameraRetour());
        }
    }

    /// <summary>
    /// The coroutines started by DemarrerCoroutine that are still running, each known by the type
    /// that the compiler gives its iterator method.
    /// </summary>
    private readonly HashSet<Type> coroutinesEnCours = new HashSet<Type>();

    /// <summary>
    /// Starts the coroutine unless a copy of it is still running: Update asks on every frame while
    /// a flag holds, and each copy would add deltaTime to the same shared static timer.
    /// </summary>
    void DemarrerCoroutine(IEnumerator coroutine)
    {
        // HashSet.Add returns false when that type is already in the set, so a second request is
        // dropped rather than queued.
        if (coroutinesEnCours.Add(coroutine.GetType()))
        {
            StartCoroutine(SuivreCoroutine(coroutine));
        }
    }

    /// <summary>
    /// Steps the wrapped iterator itself and hands each yielded value on to Unity, so waits such as
    /// WaitForSeconds still take effect. The type is removed only after MoveNext returns false,
    /// which makes the method startable again. A coroutine started directly with StartCoroutine, as
    /// tournerElementsRein is, never enters the set.
    /// </summary>
    IEnumerator SuivreCoroutine(IEnumerator coroutine)
    {
        while (coroutine.MoveNext())
        {
            yield return coroutine.Current;
        }
        coroutinesEnCours.Remove(coroutine.GetType());
    }

    /// <summary>
    /// Takes a single step, not a loop. When isRotating is false, it sets this object's Y angle a
    /// fraction percentage of the way from its current value to one full turn beyond, and zeroes X
    /// and Z. It then adds deltaTime to DebutTemps and waits for the end of the frame. With
    /// DebutTemps at 2, percentage is 0.0001 and the turn is 0.036 degrees.
    /// </summary>
    IEnumerator RotationRein()
    {
        if (!isRotating)
        {
            percentage = DebutTemps / FinTemps;
            transform.eulerAngles = new Vector3(0, Mathf.Lerp(transform.eulerAngles.y, transform.eulerAngles.y + 360f, percentage), 0);

            if(percentage >= 1)
            {
                percentage = 0;
            }
            
            DebutTemps += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Moves the camera from DebutPositionCamera to FinPositionCamera in proportion to
    /// DebutTempsCamera over FinTempsCamera. With the default 10, after 5 seconds of frames the
    /// camera is halfway.
    /// </summary>
    IEnumerator DeplacerCameraVue2()
    {
        while (mouvement.DebutTempsCamera < mouvement.FinTempsCamera && Observations.vue2CameraBool)
        {
            float percentageCamera = mouvement.DebutTempsCamera / mouvement.FinTempsCamera;
            
            lerpX = Mathf.Lerp(mouvement.DebutPositionCamera.x, mouvement.FinPositionCamera.x, percentageCamera);
            lerpY = Mathf.Lerp(mouvement.DebutPositionCamera.y, mouvement.FinPositionCamera.y, percentageCamera);
            lerpZ = Mathf.Lerp(mouvement.DebutPositionCamera.z, mouvement.FinPositionCamera.z, percentageCamera);

            camera_Objet.transform.position = new Vector3(lerpX, lerpY, lerpZ);

            mouvement.DebutTempsCamera += Time.deltaTime;

            // At 99 percent, which is 9.9 s of 10, the flag is cleared, so the loop exits at its
            // next check with the camera at that point on the path.
            if (percentageCamera >= 0.99f)
            {
                Observations.vue2CameraBool = false;
            }

            yield return new WaitForEndOfFrame();
        }
        // Pinning the timer at its end stops every loop on DebutTempsCamera from running until
        // InitialiserTempsCamera resets it. The part move starts only here, after the camera move.
        mouvement.DebutTempsCamera = mouvement.FinTempsCamera;
        DemarrerCoroutine(DeplacerElementsReins());
    }

    /// <summary>
    /// Slides the six parts from their start to their end local positions on DebutPositionTemps.
    /// With FinPositionTemps at 30 after InitialiserPosition, the move takes 30 seconds. From 29.7
    /// s on, the view button and the second panel are shown, each only if it is hidden.
    /// </summary>
    IEnumerator DeplacerElementsReins()
    {
        while (mouvement.DebutPositionTemps < mouvement.FinPositionTemps)
        {
            float percentage = mouvement.DebutPositionTemps / mouvement.FinPositionTemps;

            PartieDuRein.CapsuleTemp.transform.localPosition = Vector3.Lerp(mouvement.CapsuleDebutPosition, mouvement.CapsuleFinPosition, percentage);
            PartieDuRein.CortexTemp.transform.localPosition = Vector3.Lerp(mouvement.CortexDebutPosition, mouvement.CortexFinPosition, percentage);
            PartieDuRein.VeineRenaleTemp.transform.localPosition = Vector3.Lerp(mouvement.VeineDebutPosition, mouvement.VeineFinPosition, percentage);
            PartieDuRein.ArtereRenaleTemp.transform.localPosition = Vector3.Lerp(mouvement.ArtereDebutPosition, mouvement.ArtereFinPosition, percentage);
            PartieDuRein.PyramideTemp.transform.localPosition = Vector3.Lerp(mouvement.PyramideDebutPosition, mouvement.PyramideFinPosition, percentage);
            PartieDuRein.UretereTemp.transform.localPosition = Vector3.Lerp(mouvement.UretereDebutPosition, mouvement.UretereFinPosition, percentage);

            mouvement.DebutPositionTemps += Time.deltaTime;

            if(percentage >= 0.99f)
            {
                if(!BoutonChangerVue.activeSelf)
                {
                    BoutonChangerVue.SetActive(true);
                }

                if(!Panneau_Explication2.activeSelf)
                {
                    Panneau_Explication2.SetActive(true);
                }
            }
            yield return new WaitForEndOfFrame();
        }
        // Pinned at the end so RetourDeplacerElementsReins, which runs on the same timer, moves
        // nothing until the timer is reset. tournerElementsRein is started outside
        // DemarrerCoroutine's tracking.
        mouvement.DebutPositionTemps = mouvement.FinPositionTemps;
        StartCoroutine(tournerElementsRein());
    }

    /// <summary>
    /// Takes one rotation step for the six parts. It sets each Z angle to DebutTemps/FinTemps of
    /// 360 degrees, keeps X and Y, and then adds deltaTime. Mathf.Lerp clamps its fraction, so once
    /// DebutTemps reaches FinTemps the angle stays at 360. After 100 seconds of steps the angle is
    /// 100/20000 × 360 = 1.8 degrees.
    /// </summary>
    IEnumerator tournerElementsRein()
    {      
        pourcentageAngle = DebutTemps / FinTemps;
        angleValue = Mathf.Lerp(0, 360, pourcentageAngle);

        PartieDuRein.CapsuleTemp.transform.eulerAngles = new Vector3(PartieDuRein.CapsuleTemp.transform.eulerAngles.x, PartieDuRein.CapsuleTemp.transform.eulerAngles.y, angleValue);
        PartieDuRein.CortexTemp.transform.eulerAngles = new Vector3(PartieDuRein.CortexTemp.transform.eulerAngles.x, PartieDuRein.CortexTemp.transform.eulerAngles.y, angleValue);
        PartieDuRein.PyramideTemp.transform.eulerAngles = new Vector3(PartieDuRein.PyramideTemp.transform.eulerAngles.x, PartieDuRein.PyramideTemp.transform.eulerAngles.y, angleValue);
        PartieDuRein.UretereTemp.transform.eulerAngles = new Vector3(PartieDuRein.UretereTemp.transform.eulerAngles.x, PartieDuRein.UretereTemp.transform.eulerAngles.y, angleValue);
        PartieDuRein.ArtereRenaleTemp.transform.eulerAngles = new Vector3(PartieDuRein.ArtereRenaleTemp.transform.eulerAngles.x, PartieDuRein.ArtereRenaleTemp.transform.eulerAngles.y, angleValue);
        PartieDuRein.VeineRenaleTemp.transform.eulerAngles = new Vector3(PartieDuRein.VeineRenaleTemp.transform.eulerAngles.x, PartieDuRein.VeineRenaleTemp.transform.eulerAngles.y, angleValue);

        DebutTemps += Time.deltaTime;

        yield return new WaitForEndOfFrame();

        if(pourcentageAngle >= 1)
        {
            pourcentageAngle = 0;
        }

    }

    /// <summary>
    /// Runs the part move backwards, from the end positions to the start positions, on the same
    /// DebutPositionTemps timer, so it moves the parts only after that timer has been reset. It
    /// then waits 0.2 s before starting the camera's return.
    /// </summary>
    IEnumerator RetourDeplacerElementsReins()
    {
        while (mouvement.DebutPositionTemps < mouvement.FinPositionTemps)
        {
            float percentage = mouvement.DebutPositionTemps / mouvement.FinPositionTemps;

            PartieDuRein.CapsuleTemp.transform.localPosition = Vector3.Lerp(mouvement.CapsuleFinPosition, mouvement.CapsuleDebutPosition, percentage);
            PartieDuRein.CortexTemp.transform.localPosition = Vector3.Lerp(mouvement.CortexFinPosition, mouvement.CortexDebutPosition, percentage);
            PartieDuRein.VeineRenaleTemp.transform.localPosition = Vector3.Lerp(mouvement.VeineFinPosition, mouvement.VeineDebutPosition, percentage);
            PartieDuRein.ArtereRenaleTemp.transform.localPosition = Vector3.Lerp(mouvement.ArtereFinPosition, mouvement.ArtereDebutPosition, percentage);
            PartieDuRein.PyramideTemp.transform.localPosition = Vector3.Lerp(mouvement.PyramideFinPosition, mouvement.PyramideDebutPosition, percentage);
            PartieDuRein.UretereTemp.transform.localPosition = Vector3.Lerp(mouvement.UretereFinPosition, mouvement.UretereDebutPosition, percentage);

            mouvement.DebutPositionTemps += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
        mouvement.DebutPositionTemps = mouvement.FinPositionTemps;
        yield return new WaitForSeconds(0.2f);
        DemarrerCoroutine(DeplacerCameraVue1());
    }

    /// <summary>
    /// Moves the camera back from FinPositionCamera to DebutPositionCamera on the return timer,
    /// leaving DebutTempsCamera untouched. At 99 percent it clears vue1CameraBool, which ends the
    /// loop, and shows the first panel and the view button.
    /// </summary>
    IEnumerator DeplacerCameraVue1()
    {
        while (mouvement.DebutTempsCameraRetour < mouvement.FinTempsCameraRetour && Observations.vue1CameraBool)
        {
            float percentageCamera = mouvement.DebutTempsCameraRetour / mouvement.FinTempsCameraRetour;

            camera_Objet.transform.position = Vector3.Lerp(mouvement.FinPositionCamera, mouvement.DebutPositionCamera, percentageCamera);

            mouvement.DebutTempsCameraRetour += Time.deltaTime;

            if (percentageCamera >= 0.99f)
            {
                Observations.vue1CameraBool = false;
                Panneau_Explication1.SetActive(true);

                if (!BoutonChangerVue.activeSelf)
                {
                    BoutonChangerVue.SetActive(true);
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Moves the camera from DebutPositionCameraAccueil to FinPositionCameraAccueil. The fraction
    /// is taken before the timer advances, so the first step places the camera exactly at the
    /// start.
    /// </summary>
    IEnumerator SchemaReinDeplacerCamera()
    {
        while(mouvement.DebutTempsCamera < mouvement.FinTempsCamera && mouvement.CameraSchemaReinBool)
        {
            float percentageCamera = mouvement.DebutTempsCamera / mouvement.FinTempsCamera;

            camera_Objet.transform.position = Vector3.Lerp(mouvement.DebutPositionCameraAccueil, mouvement.FinPositionCameraAccueil, percentageCamera);

            // At 98 percent (9.8 s of 10), raising SchemaReinEncours switches on the view branches
            // in Update. Clearing CameraSchemaReinBool ends this loop and stops Update's requests
            // for it.
            if (percentageCamera >= 0.98f)
            {
                Observations.SchemaReinEncours = true;
                mouvement.CameraSchemaReinBool = false;
                BoutonChangerVue.SetActive(true);
                Panneau_Explication1.SetActive(true);
                BoutonRevenirAccueil.SetActive(true);
            }

            mouvement.DebutTempsCamera += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Reverses that move on the return timer and hides the diagram's buttons and panels on every
    /// step. Only the timer bounds the loop, so once 99 percent clears RevenirSchemaReinAccueil,
    /// the last steps repeat the same settings until the timer passes its end.
    /// </summary>
    IEnumerator SchemaReinDeplacerRetourAccueil()
    {
        while (mouvement.DebutTempsCameraRetour < mouvement.FinTempsCameraRetour)
        {
            DesactiverPanneauxSchemaRein();

            float percentageCamera = mouvement.DebutTempsCameraRetour / mouvement.FinTempsCameraRetour;

            camera_Objet.transform.localPosition = Vector3.Lerp(mouvement.FinPositionCameraAccueil, mouvement.DebutPositionCameraAccueil, percentageCamera);

            if (percentageCamera >= 0.99f)
            {
                Observations.SchemaReinEncours = false;
                mouvement.CameraSchemaReinBool = false;
                Panneau_Explication1.SetActive(false);
                Panneau_Explication2.SetActive(false);
                MenuAccueil.SetActive(true);

                Observations.SchemaReinEncours = false;
                BoutonAccueil.RevenirSchemaReinAccueil = false;
            }

            mouvement.DebutTempsCameraRetour += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Takes the same outward path as the diagram move. Its test is a strict &gt; 0.99; at that
    /// point it shows the function menu and the back button and clears CameraFonctionsReins, which
    /// ends the loop.
    /// </summary>
    IEnumerator MenuFonctionsReinDeplacerCamera()
    {
        while(mouvement.DebutTempsCamera < mouvement.FinTempsCamera && mouvement.CameraFonctionsReins)
        {
            float percentageCamera = mouvement.DebutTempsCamera / mouvement.FinTempsCamera;

            camera_Objet.transform.position = Vector3.Lerp(mouvement.DebutPositionCameraAccueil, mouvement.FinPositionCameraAccueil, percentageCamera);

            mouvement.DebutTempsCamera += Time.deltaTime;

            if(percentageCamera > 0.99f)
            {
                MenuFonctionsReins.SetActive(true);
                mouvement.CameraFonctionsReins = false;
                BoutonRevenirAccueil.SetActive(true);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Moves the camera from DebutPositionCamera to FinPositionCamera while easing the field of
    /// view from StartfovX toward a target. The target comes from the first set flag in the order
    /// filtration, reabsorption, excretion: 24, 20 or 30. With StartfovX at 60 and filtration set,
    /// halfway gives 60 + (24 − 60) × 0.5 = 42.
    /// </summary>
    IEnumerator FonctionsReinDeplacerCamera()
    {
        while(mouvement.DebutTempsCamera < mouvement.FinTempsCamera && mouvement.CameraInterieurFonctionsReins)
        {
            float percentageCamera = mouvement.DebutTempsCamera / mouvement.FinTempsCamera;

            // Panels are hidden on every step; the ones shown at 99 percent stay up only because
            // the loop exits right after.
            DesactiverPanneauxFonctionsRein();

            camera_Objet.transform.position = Vector3.Lerp(mouvement.DebutPositionCamera, mouvement.FinPositionCamera, percentageCamera);
            
            if(FonctionsRein.filtration)
            {
                lerpValue = Mathf.Lerp(mouvement.StartfovX, 24f, percentageCamera);
            }
            else if(FonctionsRein.reabsorption)
            {
                lerpValue = Mathf.Lerp(mouvement.StartfovX, 20f, percentageCamera);
            } 
            else if(FonctionsRein.excretion)
            {
                lerpValue = Mathf.Lerp(mouvement.StartfovX, 30f, percentageCamera);
            }

            camera_Objet.fieldOfView = lerpValue;

            mouvement.DebutTempsCamera += Time.deltaTime;

            if (percentageCamera >= 0.99f)
            {
                // Only filtration shows the particle panel and the particle toggle; the other two
                // show just the function panel, the menu and the back button.
                if (FonctionsRein.filtration)
                {
                    PanneauExplicationParticules.SetActive(true);
                    PanneauExplicationsFonction.SetActive(true);
                    MenuFonctionsReins.SetActive(true);
                    BoutonRevenirAccueil.SetActive(true);
                    TitreFonction.text = "Filtration";
                    TexteExplicationsFonction.text = string.Format("Les capillaires du glomérule sont particulièrement poreux, et presque tout y est filtré du sang à l’exception des cellules et des grandes protéines comme l’albumine. Cela comprend l’eau, les ions, les nutriments (par exemple le glucose) et les déchets (par exemple l’urée)");
                    ParticulesMenuToggle.SetActive(true);
                    mouvement.CameraInterieurFonctionsReins = false;
                    // The loop exits once CameraInterieurFonctionsReins is cleared, and this snap
                    // puts the camera exactly at its end. The field of view keeps the value
                    // computed at that step.
                    camera_Objet.transform.position = mouvement.FinPositionCamera;
                }
                else if(FonctionsRein.reabsorption)
                {
                    PanneauExplicationsFonction.SetActive(true);
                    MenuFonctionsReins.SetActive(true);
                    BoutonRevenirAccueil.SetActive(true);
                    TitreFonction.text = "Reabsorption";
                    TexteExplicationsFonction.text = string.Format("Cette section représente une boucle médullaire, ou l’anse de Henlé. Cette boucle descend du cortex dans la médullaire rénale. Dans cette section du néphron, la plupart de l’eau restante du filtrat est réabsorbée dans la circulation sanguine et la teneur en ions du sang est équilibrée rigoureusement, ce qui forme une urine concentrée.");
                    mouvement.CameraInterieurFonctionsReins = false;
                    camera_Objet.transform.position = mouvement.FinPositionCamera;
                }
                else if(FonctionsRein.excretion)
                {
                    PanneauExplicationsFonction.SetActive(true);
                    MenuFonctionsReins.SetActive(true);
                    BoutonRevenirAccueil.SetActive(true);
                    TitreFonction.text = "Excrétion";
                    TexteExplicationsFonction.text = string.Format("L'urée est excrétée par les reins qui fabriquent l'urine ; cette urine est acheminée par l'uretère jusqu'à la vessie, une poche retenant l'urine, ensuite rejetée à l'extérieur de l'organisme lors de la miction par l'urètre s'abouchant au méat urinaire.");
                    mouvement.CameraInterieurFonctionsReins = false;
                    camera_Objet.transform.position = mouvement.FinPositionCamera;
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Eases the field of view from StartfovX back to 60 whichever function is set. At 99 percent
    /// it clears all three function flags. That stops the field-of-view changes on any later step
    /// and also ends the particle and urine loops, which test those flags.
    /// </summary>
    IEnumerator MenuFonctionsReinDeplacerCameraRetour()
    {
        // Hidden once before the loop too, so they come down even when the timer is already at its
        // end and the loop never runs.
        DesactiverPanneauxFonctionsRein();

        while (mouvement.DebutTempsCameraRetour < mouvement.FinTempsCameraRetour)
        {
            float percentageCamera = mouvement.DebutTempsCameraRetour / mouvement.FinTempsCameraRetour;

            // BoutonAccueil has set DebutPositionCameraAccueil to where the camera stands and
            // FinPositionCameraAccueil to home.
            camera_Objet.transform.position = Vector3.Lerp(mouvement.DebutPositionCameraAccueil, mouvement.FinPositionCameraAccueil, percentageCamera);

            if(FonctionsRein.reabsorption)
            {
                lerpValue = Mathf.Lerp(mouvement.StartfovX, 60f, percentageCamera);
                camera_Objet.fieldOfView = lerpValue;
            } 
            else if(FonctionsRein.filtration)
            {
                lerpValue = Mathf.Lerp(mouvement.StartfovX, 60f, percentageCamera);
                camera_Objet.fieldOfView = lerpValue;
            } 
            else if(FonctionsRein.excretion)
            {
                lerpValue = Mathf.Lerp(mouvement.StartfovX, 60f, percentageCamera);
                camera_Objet.fieldOfView = lerpValue;
            }
            
            mouvement.DebutTempsCameraRetour += Time.deltaTime;

            DesactiverPanneauxFonctionsRein();

            if (percentageCamera >= 0.99f)
            {
                MenuAccueil.SetActive(true);
                BoutonAccueil.RevenirFonctionsReinAccueil = false;
                FonctionsRein.filtration = false;
                FonctionsRein.reabsorption = false;
                FonctionsRein.excretion = false;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Hides the function screens' panels, particle toggle, back button and menu. Each is switched
    /// only when active, so calls on every step of a move change nothing once all are down.
    /// </summary>
    public void DesactiverPanneauxFonctionsRein()
    {
        if(PanneauExplicationParticules.activeSelf)
        {
            PanneauExplicationParticules.SetActive(false);
        }

        if(PanneauExplicationsFonction.activeSelf)
        {
            PanneauExplicationsFonction.SetActive(false);
        }

        if(ParticulesMenuToggle.activeSelf)
        {
            ParticulesMenuToggle.SetActive(false);
        }

        if(BoutonRevenirAccueil.activeSelf)
        {
            BoutonRevenirAccueil.SetActive(false);
        }

        if(MenuFonctionsReins.activeSelf)
        {
            MenuFonctionsReins.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern for the kidney diagram's view button, both explanation panels and the back
    /// button.
    /// </summary>
    public void DesactiverPanneauxSchemaRein()
    {
        if(BoutonChangerVue.activeSelf)
        {
            BoutonChangerVue.SetActive(false);
        }

        if(Panneau_Explication1.activeSelf)
        {
            Panneau_Explication1.SetActive(false);
        }

        if(Panneau_Explication2.activeSelf)
        {
            Panneau_Explication2.SetActive(false);
        }

        if(BoutonRevenirAccueil.activeSelf)
        {
            BoutonRevenirAccueil.SetActive(false);
        }
    }

    /// <summary>
    /// Carries particule1Reab from its start position to its end position on its own timer while
    /// reabsorption is set. It also shows the two particles, one per frame: the first on the first
    /// step and the second on the next.
    /// </summary>
    IEnumerator DeplacerParticule1()
    {
        while(mouvement.DebutTempsParticule1Reab < mouvement.FinTempsParticule1Reab && FonctionsRein.reabsorption)
        {
            if(!particule1Reab.activeSelf)
            {
                particule1Reab.SetActive(true);
            }
            else if(!particule2Reab.activeSelf)
            {
                particule2Reab.SetActive(true);
            }

            float percentage = mouvement.DebutTempsParticule1Reab / mouvement.FinTempsParticule1Reab;

            particule1Reab.transform.position = Vector3.Lerp(mouvement.DebutPositionParticule1Reab, mouvement.FinPositionParticule1Reab, percentage);

            mouvement.DebutTempsParticule1Reab += Time.deltaTime;

            // Resetting to 0 at 99 percent keeps the timer below its end, so the loop repeats the
            // path until reabsorption is cleared. With the default 3000, each pass lasts 2970
            // seconds of frames.
            if(percentage >= 0.99f)
            {
                mouvement.DebutTempsParticule1Reab = 0;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Same loop for particule2Reab on its own timer, except that it never shows the particle;
    /// DeplacerParticule1 does that.
    /// </summary>
    IEnumerator DeplacerParticule2()
    {
        while(mouvement.DebutTempsParticule2Reab < mouvement.FinTempsParticule2Reab && FonctionsRein.reabsorption)
        {
            float percentage = mouvement.DebutTempsParticule2Reab / mouvement.FinTempsParticule2Reab;

            particule2Reab.transform.position = Vector3.Lerp(mouvement.DebutPositionParticule2Reab, mouvement.FinPositionParticule2Reab, percentage);

            mouvement.DebutTempsParticule2Reab += Time.deltaTime;

            if(percentage >= 0.99f)
            {
                mouvement.DebutTempsParticule2Reab = 0;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Moves the camera along the same outward path while narrowing the field of view from 60 to
    /// 43. At 98 percent the field of view is 60 + (43 − 60) × 0.98 = 43.34; there it clears the
    /// flag and shows the back button and the annotation.
    /// </summary>
    IEnumerator SchemaNephronCamera()
    {
        while(mouvement.DebutTempsCamera < mouvement.FinTempsCamera && mouvement.CameraSchemaNephronBool)
        {
            float percentage = mouvement.DebutTempsCamera / mouvement.FinTempsCamera;

            camera_Objet.transform.position = Vector3.Lerp(mouvement.DebutPositionCameraAccueil, mouvement.FinPositionCameraAccueil, percentage);
            lerpValue = Mathf.Lerp(60, 43, percentage);
            camera_Objet.fieldOfView = lerpValue;

            if(percentage >= 0.98f)
            {
                mouvement.CameraSchemaNephronBool = false;
                BoutonRevenirAccueil.SetActive(true);
                AnnotationNephron.SetActive(true);
            }

            mouvement.DebutTempsCamera += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Reverses the nephron move, widening the field of view from 43 to 60 and hiding the
    /// annotation and back button on every step. Only the timer bounds the loop, so after 98
    /// percent clears the flags the camera still finishes its path.
    /// </summary>
    IEnumerator SchemaNephronCameraRetour()
    {
        while(mouvement.DebutTempsCameraRetour < mouvement.FinTempsCameraRetour)
        {
            if(AnnotationNephron.activeSelf)
            {
                AnnotationNephron.SetActive(false);
            }

            if(BoutonRevenirAccueil.activeSelf)
            {
                BoutonRevenirAccueil.SetActive(false);
            }

            float percentage = mouvement.DebutTempsCameraRetour / mouvement.FinTempsCameraRetour;

            camera_Objet.transform.position = Vector3.Lerp(mouvement.FinPositionCameraAccueil, mouvement.DebutPositionCameraAccueil, percentage);
            lerpValue = Mathf.Lerp(43, 60, percentage);
            camera_Objet.fieldOfView = lerpValue;

            if(percentage >= 0.98f)
            {
                BoutonAccueil.RevenirSchemaNephronReinAccueil = false;
                BoutonRevenirAccueil.SetActive(false);
                SchemaNephron.EnCours = false;
                MenuAccueil.SetActive(true);
            }

            mouvement.DebutTempsCameraRetour += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Lowers the material's _Fill by a fixed 0.0000002 per frame, not per second, so the speed
    /// follows the frame rate. A pass from 0.025 down to 0 takes 125000 frames, about 35 minutes at
    /// 60 fps, before wrapping back to 0.025. Because of that wrap, the first condition stays true
    /// once the loop runs, so only clearing excretion ends it.
    /// </summary>
    IEnumerator AnimationExcretionUrine()
    {
        while(UrineMaterial.GetFloat("_Fill") >= 0 && FonctionsRein.excretion)
        {
            UrineMaterial.SetFloat("_Fill", UrineMaterial.GetFloat("_Fill") - 0.0000002f);

            if(UrineMaterial.GetFloat("_Fill") <= 0)
            {
                UrineMaterial.SetFloat("_Fill", 0.025f);
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Switches a material between two blend setups on an exact, case-sensitive match of blend; any
    /// other string leaves the material unchanged. Transparent uses BlendMode One (1) and
    /// OneMinusSrcAlpha (10), turns depth writes off, enables premultiplied alpha and sets queue
    /// 3000. Opaque uses One and Zero (0), turns depth writes on and sets queue -1, which lets the
    /// shader choose its own queue.
    /// </summary>
    public static void Opacity(Material material, string blend)
    {
        if(blend.Equals("Transparent"))
        {

            material.SetInt("_SrcBlend", 1);
            material.SetInt("_DstBlend", 10);
            material.SetInt("_ZWrite", 0);
            material.DisableKeyword("_ALPHATEST_ON");
            material.DisableKeyword("_ALPHABLEND_ON");
            material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
            material.renderQueue = 3000;
            
        }
        else if(blend.Equals("Opaque"))
        {

            material.SetInt("_SrcBlend", 1);
            material.SetInt("_DstBlend", 0);
            material.SetInt("_ZWrite", 1);
            material.DisableKeyword("_ALPHATEST_ON");
            material.DisableKeyword("_ALPHABLEND_ON");
            material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            material.renderQueue = -1;
        }
    }
}
