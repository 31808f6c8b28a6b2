/*
 * Plays the game through Konsole.Befehl lines the way a player would, then checks the objects and
 * script fields the engine holds afterwards. Each test rebuilds from scene 0 through
 * Szenen.Starten; static values such as Engine.time keep running across tests. Throws are steered
 * by writing the die's angles once it rests. The data rows tie each resting orientation to its
 * pips, and a start field to the text shown on landing and the field and task that follow.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpielTests
{
    /// <summary>
    /// Unlike Konsole.Main, no exception is caught here, so an error in a game script fails the
    /// test.
    /// </summary>
    static void Spiele(params string[] zeilen)
    {
        foreach (string zeile in zeilen) Konsole.Befehl(zeile);
    }

    /// <summary>
    /// Looked up anew on each use, because each board load creates a new Brett.
    /// </summary>
    static Hold Hold => GameObject.Find("Brett").GetComponent<Hold>();
    static Spieler Figur(int i) => Hold.AlleSpieler[i].GetComponent<Spieler>();
    static string Anzeige(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    static Transform Kinder(string name) => GameObject.Find(name).transform;

    static void Einrichtung()
    {
        Szenen.Starten();
        // Passes the password screen; the first test shows letter case does not matter.
        Spiele("type Passwortfeld password-placeholder", "click Ok");
    }

    static void Brett(int anzahl)
    {
        Einrichtung();
        Spiele("type Anzahl " + anzahl, "click Start");
    }

    // Throws; once the die rests, its angles are set as the physics would have left them.
    static void Wurf(float x, float z)
    {
        Spiele("click Brett", "wait 0.9");
        GameObject.Find("Wurfel").transform.eulerAngles = new Vector3(x, 0, z);
        Spiele("wait 0.7");
    }

    [Fact]
    public void Passwort_FalschesBleibt_RichtigesInAndererSchreibungLadtDasBrett()
    {
        Szenen.Starten();
        Spiele("type Passwortfeld geheim", "click Ok");
        Assert.Equal("Passwort ist falsch", GameObject.Find("Meldung").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Brett"));
        Spiele("type Passwortfeld Password-PLACEHOLDER", "click Ok");
        Assert.NotNull(GameObject.Find("Brett"));
        Assert.Null(GameObject.Find("Passwortfeld"));
    }

    [Fact]
    public void Anzahl_LegtZeilenAnBehaltDieErstenUndLeertAlle()
    {
        Einrichtung();
        Spiele("type Anzahl 3");
        Transform zeilen = Kinder("InputHold"), knopfe = Kinder("ButtonHold");
        Assert.Equal(3, knopfe.childCount);
        Assert.Equal(3, zeilen.childCount);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Spielername" + (i + 1), zeilen.GetChild(i).GetChild(0).GetComponent<Text>().text);
            // Rows are stacked 40 units apart from the top: the third row, i = 2, sits at y = -80.
            Assert.Equal(-40f * i, zeilen.GetChild(i).localPosition.y);
            Assert.Equal(-40f * i, knopfe.GetChild(i).localPosition.y);
        }
        Spiele("type Anzahl 1");
        Assert.Equal(1, knopfe.childCount);
        Assert.Equal(1, zeilen.childCount);
        Assert.Equal("Spielername1", zeilen.GetChild(0).GetChild(0).GetComponent<Text>().text);
        // With no text after the path the field gets an empty string, which removes every row.
        Spiele("type Anzahl");
        Assert.Equal(0, zeilen.childCount + knopfe.childCount);
    }

    [Fact]
    public void Farbe_PaletteFarbtDieZeileUndSchliesst()
    {
        Einrichtung();
        // ButtonHold/1 is the second row's colour button; in the palette child 2 is Gelb because
        // child 0 is Schliessen.
        Spiele("type Anzahl 2", "click ButtonHold/1");
        Color gelb = Kinder("Farbauswahl").GetChild(2).GetComponent<Image>().color;
        Spiele("click Farbauswahl/2");
        Assert.Equal(gelb, Kinder("ButtonHold").GetChild(1).GetComponent<Image>().color);
        Assert.NotEqual(gelb, Kinder("ButtonHold").GetChild(0).GetComponent<Image>().color);
        Spiele("click Farbauswahl/Schliessen");
        Assert.Null(GameObject.Find("Farbauswahl"));
        Spiele("click ButtonHold/0", "click Hintergrund");
        Assert.Null(GameObject.Find("Farbauswahl"));
    }

    [Fact]
    public void Start_UbernimmtNamenUndFarbenUndVerstecktDieEinrichtung()
    {
        Einrichtung();
        Spiele("click Start");
        Assert.Null(Hold.AlleSpieler);
        Assert.NotNull(GameObject.Find("Anzahl"));
        Spiele("type Anzahl 3", "type InputHold/0 Anna", "type InputHold/2 Carl");
        Transform knopfe = Kinder("ButtonHold");
        Spiele("click Start");
        Assert.Equal(new[] { "Anna", "Spieler2", "Carl" }, Hold.SpielerNamen);
        for (int i = 0; i < 3; i++)
            Assert.Equal(knopfe.GetChild(i).GetComponent<Image>().color, Figur(i).GetComponent<MeshRenderer>().material.color);
        Assert.Equal("Anna darf würfeln", Anzeige("Info"));
        foreach (string name in new[] { "Anzahl", "Start", "InputHold", "ButtonHold", "Deckplatte" })
            Assert.Null(GameObject.Find(name));
    }

    /// <summary>
    /// Each resting orientation (x, z) gives one face, and opposite orientations sum to seven: (0,
    /// 0) gives 3 and (180, 0) gives 4. Figure 0 starts on field 0, so its field equals the pips,
    /// and the turn passes to Spieler2.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 3)]
    [InlineData(180, 180, 3)]
    [InlineData(0, 270, 5)]
    [InlineData(180, 90, 5)]
    [InlineData(0, 90, 2)]
    [InlineData(180, 270, 2)]
    [InlineData(180, 0, 4)]
    [InlineData(0, 180, 4)]
    [InlineData(270, 0, 6)]
    [InlineData(90, 0, 1)]
    public void Wurf_DieLageBestimmtDieAugenzahl(float x, float z, int augen)
    {
        Brett(2);
        Wurf(x, z);
        Assert.Equal(augen, Figur(0).Feld);
        Assert.Equal(0, Figur(1).Feld);
        Assert.Equal("Spieler2 darf würfeln", Anzeige("Info"));
    }

    [Fact]
    public void Wurf_ReihumUndKeinZweiterWahrendEinerLauft()
    {
        Brett(2);
        // The second click comes 0.5 seconds into the first throw and starts nothing, so only
        // player 0 moves, by 1 for the face at (90, 0).
        Spiele("click Brett", "wait 0.5", "click Brett", "wait 0.4");
        GameObject.Find("Wurfel").transform.eulerAngles = new Vector3(90, 0, 0);
        Spiele("wait 2");
        Assert.Equal(1, Figur(0).Feld);
        Assert.Equal(0, Figur(1).Feld);
        Wurf(90, 0);
        Assert.Equal(1, Figur(1).Feld);
        Assert.Equal("Spieler1 darf würfeln", Anzeige("Info"));
    }

    [Fact]
    public void Wurf_OhneSeiteWirdWiederholtBisEineObenLiegt()
    {
        Brett(2);
        // With the die at rest, Step returns before snapping, so the angle 30 stays as written, no
        // face is up and the figure stays on 0.
        Wurf(30, 0);
        Assert.Equal(0, Figur(0).Feld);
        // A click while the die is thrown again starts no second throw.
        Spiele("click Brett", "wait 0.8");
        GameObject.Find("Wurfel").transform.eulerAngles = new Vector3(90, 0, 0);
        Spiele("wait 1.5");
        Assert.Equal(1, Figur(0).Feld);
        Assert.Equal(0, Figur(1).Feld);
        Assert.Equal("Spieler2 darf würfeln", Anzeige("Info"));
    }

    [Theory]
    [InlineData(6, 0, "4 Felder zurück", 5, "Ich hab noch nie...")]
    [InlineData(15, 0, "2 Felder zurück", 16, "Whatsapp Status")]
    [InlineData(28, 0, "2 Felder zurück", 29, "Shot")]
    [InlineData(48, 0, "Ziel", 0, "Start")]
    [InlineData(48, 270, "Alle Trinken", 1, "Alle Trinken")]
    public void Felder_ZuruckUndZiel(int start, float z, string gelandet, int danach, string aufgabe)
    {
        // First row traced: field 6 plus 3 for (0, 0) lands on 9, which shows "4 Felder zurück",
        // and 0.8 seconds later the figure stands on 5 with that field's task shown.
        Brett(2);
        Figur(0).Feld = start;
        Wurf(0, z);
        Assert.Equal(gelandet, Anzeige("Aufgaben"));
        Spiele("wait 0.8");
        Assert.Equal(danach, Figur(0).Feld);
        Assert.Equal(aufgabe, Anzeige("Aufgaben"));
    }

    [Fact]
    public void FeldA_ZeigtEineAktionUndWechselEineAndere()
    {
        // Field 4 plus 3 reaches the A field; Wechsel is clicked up to 50 times because a new
        // random action may repeat the old one.
        Brett(1);
        Figur(0).Feld = 4;
        Wurf(0, 0);
        Assert.Equal("A", Anzeige("Aufgaben"));
        Spiele("wait 0.8");
        string aktion = Anzeige("Aufgaben");
        Assert.NotEqual("A", aktion);
        for (int i = 0; i < 50 && Anzeige("Aufgaben") == aktion; i++) Spiele("click Wechsel");
        Assert.NotEqual(aktion, Anzeige("Aufgaben"));
    }

    [Fact]
    public void Aussetzen_UbergehtDenSpielerEinmal()
    {
        Brett(2);
        // Field 10 plus 3 lands on 13, which passes Spieler1 over once, so Spieler2 throws twice
        // in a row.
        Figur(0).Feld = 10;
        Wurf(0, 0);
        Assert.Equal("Spieler2 darf würfeln", Anzeige("Info"));
        Wurf(90, 0);
        Assert.Equal("Spieler2 darf würfeln", Anzeige("Info"));
        Wurf(90, 0);
        Assert.Equal("Spieler1 darf würfeln", Anzeige("Info"));
        // The only player is passed over once and throws again.
        Brett(1);
        Figur(0).Feld = 10;
        Wurf(0, 0);
        Wurf(90, 0);
        // 13 plus 1 gives 14: after the skipped turn the single player throws again.
        Assert.Equal(14, Figur(0).Feld);
    }

    [Theory]
    [InlineData(8, "s \n Regel aufgehoben")]
    [InlineData(17, ": \n Namen erlaubt")]
    [InlineData(19, ": \n Questionmaster beendet")]
    public void Zahler_EndenBeimDrittenMal(int feld, string meldung)
    {
        Brett(1);
        // Starting three short makes the throw of 3 land on the field under test; two throws of 2
        // follow, and the message appears only after the third.
        Figur(0).Feld = feld - 3;
        Wurf(0, 0);
        Wurf(0, 90);
        Assert.Equal(string.Empty, Anzeige("Extra"));
        Wurf(0, 90);
        Assert.Equal("Spieler1" + meldung, Anzeige("Extra"));
    }

    [Fact]
    public void Dialekt_EndetBeimNachstenZug()
    {
        Brett(2);
        Figur(0).Feld = 22;
        Wurf(0, 0);
        Assert.Equal(string.Empty, Anzeige("Extra"));
        Wurf(90, 0);
        Assert.Equal("Spieler1: \n Dialekt beendet", Anzeige("Extra"));
    }

    [Fact]
    public void Beitreten_AufFeld60MitFarbeUndDannReihum()
    {
        Brett(1);
        // While the join dialog is open the die does not throw, and Ok with empty fields adds no
        // player.
        Spiele("click Plus", "click Brett", "wait 2", "click Ok");
        Assert.Equal(0, Figur(0).Feld);
        Assert.Equal(1, Hold.AnzahlSpieler);
        Spiele("type Name Dora", "type Feld 60", "click Farbe", "click Farbauswahl/Blau", "click Ok");
        Assert.Null(GameObject.Find("Hinzufugen"));
        Assert.Equal("Dora", Hold.SpielerNamen[1]);
        // A join on field 60 puts the figure on field 9, and Dora's turn follows Spieler1's.
        Assert.Equal(9, Figur(1).Feld);
        Assert.Equal(new Color(0, 0, 1), Figur(1).GetComponent<MeshRenderer>().material.color);
        Wurf(90, 0);
        Assert.Equal("Dora darf würfeln", Anzeige("Info"));
        Wurf(90, 0);
        Assert.Equal(10, Figur(1).Feld);
    }

    [Fact]
    public void Beitreten_AbbruchSchliesstUndGibtDenWurfelFrei()
    {
        Brett(1);
        // Abbruch closes the dialog without adding a player and lets the die be thrown again.
        Spiele("click Plus", "click Abbruch");
        Assert.Null(GameObject.Find("Hinzufugen"));
        Assert.Equal(1, Hold.AnzahlSpieler);
        Wurf(90, 0);
        Assert.Equal(1, Figur(0).Feld);
    }
}
