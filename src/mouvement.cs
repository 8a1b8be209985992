/*
 * Holds, as static fields, the state shared by Main's animations. This covers start and end
 * positions for parts, camera and particles, the flags that request moves, and timers that pair an
 * elapsed value (Debut…) with a duration (Fin…). Main's coroutines add deltaTime to the elapsed
 * values and compare them with the durations. The Initialiser methods reset the timers so a move
 * can run again.
 */
using UnityEngine;

public class mouvement : MonoBehaviour
{
    public static Vector3 CapsuleDebutPosition;
    public static Vector3 CapsuleFinPosition;
    public static Vector3 CortexDebutPosition;
    public static Vector3 CortexFinPosition;
    public static Vector3 ArtereDebutPosition;
    public static Vector3 ArtereFinPosition;
    public static Vector3 VeineDebutPosition;
    public static Vector3 VeineFinPosition;
    public static Vector3 PyramideDebutPosition;
    public static Vector3 PyramideFinPosition;
    public static Vector3 UretereDebutPosition;
    public static Vector3 UretereFinPosition;

    public static Vector3 CapsuleRotation;
    public static Vector3 CortexRotation;
    public static Vector3 PyramideRotation;
    public static Vector3 ArtereRenaleRotation;
    public static Vector3 VeineRenaleRotation;
    public static Vector3 UretereRotation;

    public static Vector3 DebutPositionCamera;
    public static Vector3 FinPositionCamera;

    public static Vector3 DebutPositionCameraAccueil;
    public static Vector3 FinPositionCameraAccueil;

    /// <summary>
    /// Elapsed time for every outward camera move in Main. All of them share it, so reset it before
    /// each move, or the next one starts where the last one stopped.
    /// </summary>
    public static float DebutTempsCamera = 0;
    public static float FinTempsCamera = 10;

    /// <summary>
    /// The same for every return move; InitialiserTempsCameraRetour resets it.
    /// </summary>
    public static float DebutTempsCameraRetour = 0;
    public static float FinTempsCameraRetour = 10;

    /// <summary>
    /// Starts at its end, as the parts start assembled, so view 1 reached from the home menu moves
    /// no part back until ChangerVue resets the timer.
    /// </summary>
    public static float DebutPositionTemps = 30;
    public static float FinPositionTemps = 30;

    public static float DebutTempsCameraAccueil = 0;
    public static float FinTempsCameraAccueil = 30;

    public static bool CameraSchemaReinBool = false;
    public static bool CameraRetourSchemaReinBool = false;

    public static bool CameraFonctionsReins = false;
    public static bool CameraInterieurFonctionsReins = false;

    public static float DebutTempsParticule1Reab = 0;
    public static float FinTempsParticule1Reab = 3000;

    public static float DebutTempsParticule2Reab = 0;
    public static float FinTempsParticule2Reab = 3000;

    public static Vector3 DebutPositionParticule1Reab;
    public static Vector3 FinPositionParticule1Reab;
    public static Vector3 DebutPositionParticule2Reab;
    public static Vector3 FinPositionParticule2Reab;

    /// <summary>
    /// Starting field of view from which Main's function moves ease toward and away from their
    /// targets.
    /// </summary>
    public static float StartfovX;

    public static bool CameraSchemaNephronBool = false;

    void Start()
    {
        
    }

    /// <summary>
    /// Restarts the parts' 30-second move from zero; both directions of that move run on this
    /// timer.
    /// </summary>
    public static void InitialiserPosition()
    {
        DebutPositionTemps = 0;
        FinPositionTemps = 30;
    }

    public static void InitialiserTempsCamera()
    {
        DebutTempsCamera = 0;
        FinTempsCamera = 10;
    }

    public static void InitialiserTempsCameraRetour()
    {
        DebutTempsCameraRetour = 0;
        FinTempsCameraRetour = 10;
    }

    /// <summary>
    /// Resets the duration to 10, not to the field's starting value of 30.
    /// </summary>
    public static void InitialiserTempsAccueil()
    {
        DebutTempsCameraAccueil = 0;
        FinTempsCameraAccueil = 10;
    }

    /// <summary>
    /// Resets only the elapsed times; the durations and positions keep their values.
    /// </summary>
    public static void InitialiserParticulesReab()
    {
        DebutTempsParticule1Reab = 0;
        DebutTempsParticule2Reab = 0;
    }
}
