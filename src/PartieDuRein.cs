using UnityEngine;

/// <summary>
/// Holds the six parts of the kidney. Start fills the static copies that Main moves, and gives
/// mouvement each part's start position (where it stands) and end position (its place in the
/// exploded view of the kidney diagram's second view).
/// </summary>
public class PartieDuRein : MonoBehaviour
{
    public GameObject Capsule;
    public GameObject Cortex;
    public GameObject VeineRenale;
    public GameObject ArtereRenale;
    public GameObject Pyramide;
    public GameObject Uretere;

    /// <summary>
    /// Local positions of the parts in the exploded view, given by the scene.
    /// </summary>
    public Vector3 CapsuleFinPosition;
    public Vector3 CortexFinPosition;
    public Vector3 VeineFinPosition;
    public Vector3 ArtereFinPosition;
    public Vector3 PyramideFinPosition;
    public Vector3 UretereFinPosition;

    public static GameObject CapsuleTemp;
    public static GameObject CortexTemp;
    public static GameObject VeineRenaleTemp;
    public static GameObject ArtereRenaleTemp;
    public static GameObject PyramideTemp;
    public static GameObject UretereTemp;

    void Start()
    {
        CapsuleTemp = Capsule;
        CortexTemp = Cortex;
        VeineRenaleTemp = VeineRenale;
        ArtereRenaleTemp = ArtereRenale;
        PyramideTemp = Pyramide;
        UretereTemp = Uretere;

        mouvement.CapsuleDebutPosition = Capsule.transform.localPosition;
        mouvement.CortexDebutPosition = Cortex.transform.localPosition;
        mouvement.VeineDebutPosition = VeineRenale.transform.localPosition;
        mouvement.ArtereDebutPosition = ArtereRenale.transform.localPosition;
        mouvement.PyramideDebutPosition = Pyramide.transform.localPosition;
        mouvement.UretereDebutPosition = Uretere.transform.localPosition;

        mouvement.CapsuleFinPosition = CapsuleFinPosition;
        mouvement.CortexFinPosition = CortexFinPosition;
        mouvement.VeineFinPosition = VeineFinPosition;
        mouvement.ArtereFinPosition = ArtereFinPosition;
        mouvement.PyramideFinPosition = PyramideFinPosition;
        mouvement.UretereFinPosition = UretereFinPosition;
    }
}
