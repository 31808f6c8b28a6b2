// The start: does the engine host's part. Loads scene 0, turns each typed line into a player's click,
// typing or waiting, runs the frames and shows what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Konsole
{
    /// <summary>
    /// Frame length in seconds: every frame the host runs advances Engine.time by this much, and
    /// wait measures against it.
    /// </summary>
    const float Schritt = 0.02f;

    public static void Main()
    {
        Szenen.Starten();
        // One frame before the first screen lets the new scene's scripts run Start.
        Engine.Frame(Schritt);
        Zeigen();
        for (string zeile; (zeile = Console.ReadLine()) != null;)
        {
            // As in the engine, an exception in a script is reported and the game goes on.
            try { Befehl(zeile); }
            catch (Exception e) { Console.WriteLine("Fehler: " + e.Message); }
            Zeigen();
        }
    }

    // type PATH TEXT, click PATH or wait SECONDS; PATH is an active object's name, then /child for each step down.
    public static void Befehl(string zeile)
    {
        // At most three parts, so typed text keeps its spaces: "type Name Anna Lena" gives the
        // text "Anna Lena".
        string[] teile = zeile.Trim().Split(' ', 3);
        string pfad = teile.Length > 1 ? teile[1] : string.Empty;
        GameObject ziel = Suchen(pfad);
        // Typed text goes to the child named Text, the layout Szenen.Eingabefeld builds.
        Text feld = ziel == null ? null : Kind(ziel.transform, "Text")?.GetComponent<Text>();
        if (teile[0] == "wait" && float.TryParse(pfad, NumberStyles.Float, CultureInfo.InvariantCulture, out float sekunden))
        {
            // Stops half a step early so float rounding adds no extra frame: wait 0.1 runs five
            // frames of 0.02, and zero or negative seconds run none.
            for (float ende = Engine.time + sekunden; Engine.time < ende - Schritt / 2;) Engine.Frame(Schritt);
            return;
        }
        if (teile[0] == "type" && feld != null)
        {
            feld.text = teile.Length > 2 ? teile[2] : string.Empty;
            // Only fields registered in Szenen.Eingaben pass the new text on; any other field just
            // holds it.
            if (Szenen.Eingaben.TryGetValue(ziel, out Action<string> ereignis)) ereignis(feld.text);
        }
        else if (teile[0] == "click" && ziel?.GetComponent<Button>() is Button knopf) knopf.onClick.Invoke();
        else if (teile[0] == "click" && ziel?.GetComponent<Collider>() is Collider collider && collider.enabled) ziel.SendMessage("OnMouseDown");
        else
        {
            Console.WriteLine(ziel == null && (teile[0] == "type" || teile[0] == "click") ? "Nicht gefunden: " + pfad
                : "Befehle: type PFAD TEXT | click PFAD | wait SEKUNDEN");
            return;
        }
        // One frame after each action lets work it scheduled for now, such as a zero-delay Invoke
        // or a coroutine's next step, run before the screen is printed.
        Engine.Frame(Schritt);
    }

    /// <summary>
    /// The first step is looked up by name among active objects, each later one by child name or
    /// index (ButtonHold/1 is the second child); the result is null unless the end object is active
    /// in the hierarchy.
    /// </summary>
    static GameObject Suchen(string pfad)
    {
        string[] schritte = pfad.Split('/');
        Transform ziel = GameObject.Find(schritte[0])?.transform;
        foreach (string schritt in schritte.Skip(1)) ziel = ziel == null ? null : Kind(ziel, schritt);
        return ziel != null && ziel.gameObject.activeInHierarchy ? ziel.gameObject : null;
    }

    static Transform Kind(Transform eltern, string schritt)
    {
        for (int i = 0; i < eltern.childCount; i++)
            if (eltern.GetChild(i).name == schritt || i.ToString() == schritt) return eltern.GetChild(i);
        return null;
    }

    static void Zeigen()
    {
        Console.WriteLine("----");
        Hold hold = GameObject.Find("Brett")?.GetComponent<Hold>();
        foreach (GameObject objekt in Engine.Active())
        {
            string name = objekt.transform.parent == null ? objekt.name : objekt.transform.parent.name + "/" + objekt.name;
            string text = objekt.GetComponent<Text>()?.text ?? objekt.GetComponent<TextMesh>()?.text;
            if (!string.IsNullOrEmpty(text)) Console.WriteLine($"{name}: {text.Replace("\n", "/")}");
            if (objekt.GetComponent<Image>() is Image bild) Console.WriteLine($"{name}: Farbe {bild.color}");
            if (objekt.GetComponent<Spieler>() is Spieler figur)
                Console.WriteLine($"Figur {hold.SpielerNamen[figur.SpielerZahl]}: Feld {figur.Feld}, {objekt.transform.position}, {objekt.GetComponent<MeshRenderer>().material.color}");
            if (objekt.GetComponent<Wurfel>() != null) Console.WriteLine($"Wurfel: {objekt.transform.eulerAngles}");
        }
    }
}
