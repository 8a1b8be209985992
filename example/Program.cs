// Does the host's part that the Unity editor and player do for the scripts: builds the app's scene
// in code, delivers the clicks named on the command line to their buttons' handlers, runs the
// frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Creates a named object and, when a parent is given, parents it first so that the coordinates
    /// become its local position under that parent; with no parent they are its world position.
    /// </summary>
    static GameObject Objet(string nom, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var objet = new GameObject(nom);
        if (parent != null)
        {
            objet.transform.SetParent(parent.transform);
        }
        objet.transform.localPosition = new Vector3(x, y, z);
        return objet;
    }

    /// <summary>
    /// Every particle system stands at the same point near the nephron, so the scene starts with
    /// all three systems playing.
    /// </summary>
    static GameObject Particules(string nom)
    {
        var objet = Objet(nom, 0.35f, 0.92f, -9.45f);
        // Play on awake, as the editor's particle systems do.
        objet.AddComponent<ParticleSystem>().Play();
        return objet;
    }

    /// <summary>
    /// Each argument is either a button name or a number of seconds; the exit code is 2 when any
    /// argument is neither, and 0 after a full run.
    /// </summary>
    static int Main(string[] clics)
    {
        // The scene, as the editor's scene holds it.
        var camera = Objet("Main Camera", 0f, 1f, -10f).AddComponent<Camera>();

        // The six kidney parts start at the kidney's origin or close to it, and their printed
        // positions are local, so they read the same wherever the kidney stands.
        var rein = Objet("rein", 0f, 0.5f, -6f);
        var parties = new[]
        {
            Objet("Capsule", 0f, 0f, 0f, rein),
            Objet("Cortex", 0f, 0f, 0f, rein),
            Objet("VeineRenale", 0.25f, 0.1f, 0f, rein),
            Objet("ArtereRenale", 0.25f, -0.05f, 0f, rein),
            Objet("Pyramide", 0f, 0f, 0f, rein),
            Objet("Uretere", 0.15f, -0.4f, 0f, rein),
        };

        var nephron = Objet("nephron", 0.43f, 0.91f, -9.45f);
        var parois = new[] { Objet("Paroi1", 0f, 0f, 0f, nephron), Objet("Paroi2", 0f, 0f, 0f, nephron) };
        // The wall materials are kept so that each screen can print their render queue and alpha.
        var materiauxParois = parois.Select(paroi => paroi.AddComponent<Renderer>().material).ToArray();
        var urine = Objet("Urine", 0.13f, 0f, 0f, nephron);
        var materiauUrine = urine.AddComponent<Renderer>().material;
        // The start value of the urine fill; the excretion test measures the drain from the value
        // that the start screen prints.
        materiauUrine.SetFloat("_Fill", 0.025f);

        // Every UI object is created active, so the start screen shows only what the scripts leave
        // shown after their Start.
        var ui = new Dictionary<string, GameObject>();
        foreach (var nom in new[] { "MenuAccueil", "BoutonRevenirAccueil", "BoutonChangerVue", "Panneau_Explication1",
            "Panneau_Explication2", "Exercices_Annotation", "MenuFonctionsReins", "PanneauExplicationsFonction",
            "PanneauExplicationParticules", "ParticulesMenuToggle", "AnnotationNephron" })
        {
            ui[nom] = Objet(nom);
        }
        // The title and text are components on objects outside the dictionary, so they are printed
        // as text rather than listed among the shown objects.
        var titre = Objet("TitreFonction").AddComponent<TextMeshProUGUI>();
        var texte = Objet("TexteExplicationsFonction").AddComponent<TextMeshProUGUI>();

        var globulesRouges = Particules("GlobulesRouges");
        var grossesProteines = Particules("GrossesProteines");
        var particulesFiltrees = Particules("ParticulesFiltrees");
        var particule1Reab = Objet("particule1Reab", 0.353f, 0.93f, -9.4755f);
        var particule2Reab = Objet("particule2Reab", 0.3843f, 0.9f, -9.451f);

        // Every script except FonctionsRein sits on this one object, which stays active, so the
        // player loop calls their Start and Update on each frame.
        var scripts = Objet("Scripts");
        var main = scripts.AddComponent<Main>();
        main.rein = rein;
        main.nephron = nephron;
        main.Urine = urine;
        main.camera_Objet = camera;
        main.BoutonChangerVue = ui["BoutonChangerVue"];
        main.Panneau_Explication1 = ui["Panneau_Explication1"];
        main.Panneau_Explication2 = ui["Panneau_Explication2"];
        main.Exercices_Annotation = ui["Exercices_Annotation"];
        main.MenuFonctionsReins = ui["MenuFonctionsReins"];
        main.PanneauExplicationsFonction = ui["PanneauExplicationsFonction"];
        main.TitreFonction = titre;
        main.TexteExplicationsFonction = texte;
        main.PanneauExplicationParticules = ui["PanneauExplicationParticules"];
        main.ParticulesMenuToggle = ui["ParticulesMenuToggle"];
        main.GrosseProteines = grossesProteines;
        main.GlobulesRouges = globulesRouges;
        main.ParticulesFiltrees = particulesFiltrees;
        main.MenuAccueil = ui["MenuAccueil"];
        main.BoutonRevenirAccueil = ui["BoutonRevenirAccueil"];
        main.AnnotationNephron = ui["AnnotationNephron"];
        main.particule1Reab = particule1Reab;
        main.particule2Reab = particule2Reab;

        // mouvement is given no fields here; the other scripts fill its static fields.
        scripts.AddComponent<mouvement>();

        var observations = scripts.AddComponent<Observations>();
        observations.camera_Objet = camera;
        observations.MenuAccueil = ui["MenuAccueil"];
        observations.BoutonChangerVue = ui["BoutonChangerVue"];
        observations.Panneau_Explication1 = ui["Panneau_Explication1"];
        observations.Panneau_Explication2 = ui["Panneau_Explication2"];
        observations.PositionCameraSchemaRein = new Vector3(0f, 0.5f, -8.5f);
        observations.PositionCameraVue2 = new Vector3(0f, 0.5f, -8f);

        var partieDuRein = scripts.AddComponent<PartieDuRein>();
        partieDuRein.Capsule = parties[0];
        partieDuRein.Cortex = parties[1];
        partieDuRein.VeineRenale = parties[2];
        partieDuRein.ArtereRenale = parties[3];
        partieDuRein.Pyramide = parties[4];
        partieDuRein.Uretere = parties[5];
        partieDuRein.CapsuleFinPosition = new Vector3(-0.9f, 0f, 0f);
        partieDuRein.CortexFinPosition = new Vector3(-0.45f, 0f, 0f);
        partieDuRein.VeineFinPosition = new Vector3(0.7f, 0.35f, 0f);
        partieDuRein.ArtereFinPosition = new Vector3(0.7f, -0.2f, 0f);
        partieDuRein.PyramideFinPosition = new Vector3(0f, 0f, 0.3f);
        partieDuRein.UretereFinPosition = new Vector3(0.45f, -0.85f, 0f);

        var schemaNephron = scripts.AddComponent<SchemaNephron>();
        schemaNephron.camera_Objet = camera;
        schemaNephron.MenuAccueil = ui["MenuAccueil"];
        schemaNephron.PositionCameraSchemaNephron = new Vector3(0.43f, 0.91f, -10.1f);

        var boutonAccueil = scripts.AddComponent<BoutonAccueil>();
        boutonAccueil.camera_Objet = camera;

        // FonctionsRein sits on the MenuFonctionsReins object, so the player loop calls its Start
        // and Update only while that menu is shown.
        var fonctionsRein = ui["MenuFonctionsReins"].AddComponent<FonctionsRein>();
        fonctionsRein.camera_Objet = camera;
        fonctionsRein.GlobuleRouges = globulesRouges;
        fonctionsRein.GrossesProteines = grossesProteines;
        fonctionsRein.ParticulesFiltrees = particulesFiltrees;
        fonctionsRein.Particule1Reab = particule1Reab;
        fonctionsRein.Particule2Reab = particule2Reab;
        fonctionsRein.MenuAccueil = ui["MenuAccueil"];
        fonctionsRein.PositionCameraFonctionsReins = new Vector3(0.43f, 0.92f, -10.5f);

        // Each click: the object that shows its button, and the button's handler. A toggle flips its
        // state and passes the new value, as a UI Toggle does.
        var toggles = new Dictionary<string, bool>();
        // The first click on a toggle finds no entry, so it stores and passes true; the second
        // click passes false, and so on.
        Action Toggle(string nom, Action<bool> handler) => () => handler(toggles[nom] = !toggles.GetValueOrDefault(nom));
        // The object is checked before the handler runs, so a click on a button that the screen
        // does not show changes nothing.
        var boutons = new Dictionary<string, (GameObject objet, Action handler)>
        {
            ["SchemaRein"] = (ui["MenuAccueil"], observations.SchemaRein),
            ["ChangerVue"] = (ui["BoutonChangerVue"], observations.ChangerVue),
            ["FonctionsRein"] = (ui["MenuAccueil"], fonctionsRein.FonctionsReins),
            ["Filtration"] = (ui["MenuFonctionsReins"], fonctionsRein.Filtration),
            ["Reabsorption"] = (ui["MenuFonctionsReins"], fonctionsRein.Reabsorption),
            ["Excretion"] = (ui["MenuFonctionsReins"], fonctionsRein.Excretion),
            ["GlobulesRouges"] = (ui["ParticulesMenuToggle"], Toggle("GlobulesRouges", fonctionsRein.ToggleGlobuleRouge)),
            ["GrossesProteines"] = (ui["ParticulesMenuToggle"], Toggle("GrossesProteines", fonctionsRein.ToggleGrossesProteines)),
            ["ParticulesFiltrees"] = (ui["ParticulesMenuToggle"], Toggle("ParticulesFiltrees", fonctionsRein.ToggleParticulesFiltrees)),
            ["SchemaNephron"] = (ui["MenuAccueil"], schemaNephron.AfficherSchemaNephron),
            ["Accueil"] = (ui["BoutonRevenirAccueil"], boutonAccueil.RevenirAccueil),
        };

        // A number on the command line sets the seconds run after each click that follows it.
        var secondesParClic = 45f;
        // The invariant culture makes "2.5" a number on every machine; "10" makes each later click
        // run 10 s of frames.
        bool Nombre(string clic, out float secondes) => float.TryParse(clic, NumberStyles.Float, CultureInfo.InvariantCulture, out secondes);
        // All arguments are checked before the first frame, so a bad one ends the run before any
        // screen is printed.
        var inconnus = clics.Where(clic => !boutons.ContainsKey(clic) && !Nombre(clic, out _)).ToArray();
        if (inconnus.Length > 0)
        {
            Console.Error.WriteLine($"unknown click {string.Join(", ", inconnus)}; known: {string.Join(" ", boutons.Keys)}");
            return 2;
        }

        // The shown line lists, among these objects, those whose own flag is active.
        var affiches = ui.Values.Concat(new[] { urine, particule1Reab, particule2Reab });
        var systemes = new[] { globulesRouges, grossesProteines, particulesFiltrees };
        // At most five decimals, with trailing zeros dropped: 60 prints as "60" and 0.025 as
        // "0.025".
        string N(float valeur) => valeur.ToString("0.#####", CultureInfo.InvariantCulture);
        string V(Vector3 v) => $"({N(v.x)}, {N(v.y)}, {N(v.z)})";
        // A screen is a "> name" line followed by "key: value" lines, the format that the tests
        // split on the first ": ".
        void Ecran(string titreEcran)
        {
            Console.WriteLine($"> {titreEcran}");
            Console.WriteLine($"camera: {V(camera.transform.position)}");
            Console.WriteLine($"fov: {N(camera.fieldOfView)}");
            Console.WriteLine($"shown: {string.Join(" ", affiches.Where(o => o.activeSelf).Select(o => o.name))}");
            Console.WriteLine($"title: {titre.text}");
            Console.WriteLine($"text: {texte.text}");
            Console.WriteLine($"playing: {string.Join(" ", systemes.Where(s => s.GetComponent<ParticleSystem>().isPlaying).Select(s => s.name))}");
            // One "queue/alpha" pair per wall; at start the stub's defaults give "-1/1".
            Console.WriteLine($"walls: {string.Join(" ", materiauxParois.Select(m => $"{m.renderQueue}/{N(m.color.a)}"))}");
            Console.WriteLine($"urine: {N(materiauUrine.GetFloat("_Fill"))}");
            foreach (var partie in parties)
            {
                // Each part's local position is followed by its z angle, which the tests read
                // after the closing parenthesis.
                Console.WriteLine($"{partie.name}: {V(partie.transform.localPosition)} {N(partie.transform.eulerAngles.z)}");
            }
            Console.WriteLine($"particule1Reab: {V(particule1Reab.transform.position)}");
            Console.WriteLine($"particule2Reab: {V(particule2Reab.transform.position)}");
        }

        // One frame before the start screen, so that every script's Start has run when it is
        // printed.
        PlayerLoop.Frame();
        Ecran("start");
        foreach (var clic in clics)
        {
            // A number prints no screen and only changes the run time of the clicks after it.
            if (Nombre(clic, out var secondes))
            {
                secondesParClic = secondes;
                continue;
            }
            // The lookup cannot fail here, because every argument that is not a number was checked
            // against the buttons.
            var (objet, handler) = boutons[clic];
            if (!objet.activeSelf)
            {
                // A hidden click still prints a "> name" line, but with no screen after it and no
                // frames run.
                Console.WriteLine($"> {clic}: hidden");
                continue;
            }
            handler();
            // 45 s at 1/60 s a frame gives about 2700 frames; a value of 0 runs none, so the
            // screen then shows only what the handler did at once.
            for (var frame = 0; frame < secondesParClic / Time.deltaTime; frame++)
            {
                PlayerLoop.Frame();
            }
            Ecran(clic);
        }
        return 0;
    }
}
