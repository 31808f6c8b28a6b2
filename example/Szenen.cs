// The scene code of the start: builds the two build scenes as Unity's scene loader would from the
// scene files, and sets the scripts' fields by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Szenen
{
    // What an input field hands its new text to, as its InputField event would.
    public static readonly Dictionary<GameObject, Action<string>> Eingaben = new Dictionary<GameObject, Action<string>>();

    /// <summary>
    /// Registers the builders as build indices 0 and 1, then builds scene 0 at once; clearing first
    /// keeps repeated calls from adding more entries.
    /// </summary>
    public static void Starten()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(Passwortszene);
        Engine.scenes.Add(Brettszene);
        SceneManager.LoadScene(0, LoadSceneMode.Single);
    }

    static void Passwortszene()
    {
        Passwort passwort = Neu("Passwort", null, typeof(Passwort)).GetComponent<Passwort>();
        // Script fields are filled by name after the objects exist; "Text2" and "Textt" are the
        // names GetField must find on Passwort.
        Setze(passwort, ("Text2", Eingabefeld("Passwortfeld", null)), ("Textt", Neu("Meldung", null, typeof(Text)).GetComponent<Text>()));
        Knopf("Ok", null, passwort.Abfrage);
    }

    static void Brettszene()
    {
        // Keys from an earlier build of this scene are objects no longer in it, so the map starts
        // empty on each load.
        Eingaben.Clear();
        GameObject vorlagen = Neu("Vorlagen", null);
        // Templates sit under an inactive parent, so they are not found, shown or started; a clone
        // placed elsewhere is active, since Clone keeps each object's own flag.
        vorlagen.SetActive(false);
        GameObject spieler = Neu("Spieler", vorlagen, typeof(MeshRenderer), typeof(Spieler));
        GameObject eingabeFeld = Neu("EingabeFeld", vorlagen);
        Neu("Beschriftung", eingabeFeld, typeof(Text));
        Neu("Placeholder", eingabeFeld, typeof(Text));
        Neu("Text", eingabeFeld, typeof(Text));
        GameObject farbButton = Neu("FarbButton", vorlagen, typeof(Image), typeof(Button), typeof(FarbButton));

        Hold hold = Neu("Brett", null, typeof(Collider), typeof(Hold)).GetComponent<Hold>();
        Wurfel wurfel = Neu("Wurfel", null, typeof(Rigidbody), typeof(Wurfel)).GetComponent<Wurfel>();
        TextMesh infoText = Neu("Info", null, typeof(TextMesh)).GetComponent<TextMesh>();
        Setze(wurfel, ("HoldScript", hold), ("Text", Neu("Augenzahl", null, typeof(TextMesh)).GetComponent<TextMesh>()),
            ("InfoText", infoText), ("ExtraText", Neu("Extra", null, typeof(TextMesh)).GetComponent<TextMesh>()));
        Neu("Aufgaben", null, typeof(TextMesh));
        GameObject wechsel = Neu("Wechsel", null, typeof(Collider), typeof(WechselScript));
        // The Wechsel object stays hidden until the game shows it.
        wechsel.SetActive(false);
        NeuerSpieler neuerSpieler = Neu("Plus", null, typeof(Collider), typeof(NeuerSpieler)).GetComponent<NeuerSpieler>();
        GameObject deckplatte = Neu("Deckplatte", null, typeof(Collider));
        GameObject schrift = Neu("Schrift", null, typeof(TextMesh));
        schrift.GetComponent<TextMesh>().text = "Neuer Spieler";

        // FarbButton.Start finds the palette as child 5 of the canvas.
        GameObject canvas = Neu("Canvas", null);
        // Canvas children get indices in creation order: Anzahl 0, Start 1, InputHold 2,
        // ButtonHold 3, Hinzufugen 4, Farbauswahl 5, so adding one ahead of Farbauswahl moves it
        // off index 5. The key is the field object, parent of its Text, because Konsole resolves
        // the path to that object.
        GameObject anzahl = Eingabefeld("Anzahl", canvas).transform.parent.gameObject;
        Eingaben[anzahl] = hold.ChangeText;
        GameObject start = Knopf("Start", canvas, hold.StartGame);
        GameObject inputHold = Neu("InputHold", canvas), buttonHold = Neu("ButtonHold", canvas);
        GameObject hinzufugen = Neu("Hinzufugen", canvas), farbauswahl = Neu("Farbauswahl", canvas);
        hinzufugen.SetActive(false);
        farbauswahl.SetActive(false);

        Text nameText = Eingabefeld("Name", hinzufugen), feldText = Eingabefeld("Feld", hinzufugen);
        // The Farbe button also gets an Image, handed to both scripts as the colour shown for a
        // new player.
        Image farbe = Knopf("Farbe", hinzufugen, neuerSpieler.Farbe).AddComponent(typeof(Image)) as Image;
        Knopf("Ok", hinzufugen, neuerSpieler.Hinzufugen);
        Knopf("Abbruch", hinzufugen, neuerSpieler.Abbruch);

        // Schliessen is child 0, so the colours are children 1 to 6: Farbauswahl/2 is Gelb.
        Knopf("Schliessen", farbauswahl, hold.schliesen);
        var farben = new[] { ("Rot", new Color(1, 0, 0)), ("Gelb", new Color(1, 1, 0)), ("Grun", new Color(0, 1, 0)),
            ("Blau", new Color(0, 0, 1)), ("Lila", new Color(1, 0, 1)), ("Weiss", new Color(1, 1, 1)) };
        for (int i = 0; i < farben.Length; i++)
        {
            // One copy per pass: the lambda would otherwise capture the shared loop variable and
            // pass 6 for every colour; with it Gelb passes 1.
            int a = i;
            ((Image)Knopf(farben[i].Item1, farbauswahl, () => hold.Offnen(a)).AddComponent(typeof(Image))).color = farben[i].Item2;
        }

        Setze(hold, ("Wechsel", wechsel), ("Spieler", spieler), ("InfoText", infoText), ("Eingabe", anzahl), ("Platte", deckplatte),
            ("WurfelScript", wurfel), ("EingabeFeld", eingabeFeld), ("FarbButton", farbButton), ("InputHold", inputHold),
            ("ButtonHold", buttonHold), ("Farbauswahl", farbauswahl), ("NeuerSpielerFarbe", farbe), ("SonstigesCanvas", new[] { anzahl, start }));
        Setze(neuerSpieler, ("HoldScript", hold), ("HinzufugenLayout", hinzufugen), ("Farbauswahl", farbauswahl), ("NameText", nameText),
            ("FeldText", feldText), ("WurfelScript", wurfel), ("FarbButton", farbe), ("Deckplatte", deckplatte), ("Schrift", schrift));
        Setze(Neu("Hintergrund", null, typeof(Collider), typeof(Unnotig)).GetComponent<Unnotig>(), ("Farbauswahl", farbauswahl));
    }

    static GameObject Neu(string name, GameObject eltern, params Type[] komponenten)
    {
        // Components are added after the Transform in the order given, and the object is a root
        // until SetParent moves it.
        var objekt = new GameObject(name, komponenten);
        objekt.transform.SetParent(eltern?.transform);
        return objekt;
    }

    // An input field: what was typed stands in its child "Text".
    static Text Eingabefeld(string name, GameObject eltern) => Neu("Text", Neu(name, eltern), typeof(Text)).GetComponent<Text>();

    static GameObject Knopf(string name, GameObject eltern, Action klick)
    {
        GameObject knopf = Neu(name, eltern, typeof(Button));
        knopf.GetComponent<Button>().onClick.AddListener(klick);
        return knopf;
    }

    static void Setze(Component skript, params (string feld, object wert)[] felder)
    {
        foreach (var (feld, wert) in felder)
            skript.GetType().GetField(feld, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(skript, wert);
    }
}
