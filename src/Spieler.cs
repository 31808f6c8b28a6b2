/*
 * Represents one player's piece on a 52-field board. Felder holds the board position of each
 * field, and Aufgaben holds the task shown for the field at the same index. gewurfelt moves the
 * piece by a roll and shows the task. For some tasks it also sets a turn counter, a flag or a
 * delayed move back, and Wurfel counts these down or clears them when the turn passes to this
 * player. Zusatz is added to every position.
 */
using UnityEngine;

public class Spieler : MonoBehaviour
{
    [SerializeField] TextMesh AufgabenText;
    /// <summary>
    /// Wechsel is the clickable object shown on an A field; Hold passes it in when the piece is
    /// created.
    /// </summary>
    public GameObject Wechsel;
    public int Feld, SpielerZahl;
    private Vector3 Zusatz;
    private int Felderzurück;
    /// <summary>
    /// Regel, NamenVerboten and QuestionMaster count the turns a task lasts. Wurfel.Ende decrements
    /// them each time the turn reaches this player and reports the end on the step down from 1.
    /// </summary>
    public int Regel, NamenVerboten, QuestionMaster;
    public bool Aussetzten;
    public bool Dialekt;
    private Vector2[] Felder = new Vector2[] { new Vector2(2, 0.2f),new Vector2(2, 0.8f), new Vector2(2, 1.5f), new Vector2(2, 2.2f), new Vector2(2, 3f), new Vector2(2, 3.8f), new Vector2(2, 4.6f), new Vector2(1.3f, 4.6f), new Vector2(0.5f, 4.6f), new Vector2(-0.2f, 4.6f), new Vector2(-0.8f, 4.6f), new Vector2(-1.4f, 4.6f), new Vector2(-2.3f, 4.6f), new Vector2(-2.3f, 3.8f), new Vector2(-2.3f, 3) , new Vector2(-2.3f, 2.25f), new Vector2(-2.3f, 1.6f), new Vector2(-2.3f, 0.9f), new Vector2(-2.3f, 0.2f), new Vector2(-1.6f, 0.3f), new Vector2(-0.6f, 0.3f), new Vector2(0.05f, 0.3f), new Vector2(0.75f, 0.3f), new Vector2(1.4f, 0.3f), new Vector2(1.4f, 1.2f), new Vector2(1.4f, 2f), new Vector2(1.4f, 2.9f), new Vector2(1.4f, 3.9f), new Vector2(0.5f, 3.9f), new Vector2(-0.1f, 3.9f), new Vector2(-0.9f, 3.9f), new Vector2(-1.6f, 3.9f), new Vector2(-1.6f, 3.1f), new Vector2(-1.6f, 2.4f), new Vector2(-1.6f, 1.7f), new Vector2(-1.6f, 0.9f), new Vector2(-1, 0.9f), new Vector2(-0.1f, 0.9f), new Vector2(0.8f, 0.9f), new Vector2(0.8f, 1.9f), new Vector2(0.8f, 2.55f), new Vector2(0.8f, 3.3f), new Vector2(-0.2f, 3.3f), new Vector2(-0.95f, 3.3f), new Vector2(-0.95f, 2.7f), new Vector2(-0.95f, 2.1f), new Vector2(-0.95f, 1.55f), new Vector2(-0.45f, 1.55f), new Vector2(0.25f, 1.55f), new Vector2(0.25f, 2.2f), new Vector2(0, 2.7f), new Vector2(-0.3f, 2.1f),};
    #region
    /// <summary>
    /// gewurfelt matches tasks by comparing these strings exactly; index 51 is the goal field.
    /// </summary>
    private string[] Aufgaben = new string[] {"Start", "Alle Trinken", "Verteile 5 Schlücke", "Trinkbuddy", "3 Shots", "Ich hab noch nie...", "2,4,6 -> alle \n 1,3,5 -> du", "A", "Regel", "4 Felder zurück", "Du trinkst!",
    "7 Schlücke", "Wahrheit oder Pflicht?", "1 Runde aussetzen :(", "Shots für alle", "Verteile 8 Schlücke", "Whatsapp Status", "Namen verboten!", "2 Felder zurück", "Questionmaster", "Trinkbuddy",
    "Probier das Getränk \n des linken Mitspielers", "Fülle das Glas \n der nächste trinkt!", "Trinkt alle", "Bitch trinkt mit!", "Rede im Dialekt \n deiner Wahl bis \n zur nächsten Runde", "Küsse die/den \n hübscheste(n) \n Mitspieler(in)", "Regel",
    "Alle die vor \n dir sind trinken!", "Shot", "Trinke mit dem \n Steinhauer einen \n Jacky Shot", "2 Felder zurück", "A", "Augenzahl an \n Schlücken", "Girls time!", "Auf Ex!", "Alle singen ein Lied",
    "Kleidertausch \n (Mitspieler rechts)", "Gruppenfoto", "Bitte ein Bit!", "A", "Boys time!", "Ziehe ein \n Kleidungsstück aus!", "Eine Runde Kartenkuss \n Verlierer 5 Schlücke", "Sauf Duell", "Shot", "Ich hab noch nie...",
    "Bestimme 2 die \n sich küssen und trinken", "Penis-Spiel", "Anstarr-Wettbewerb", "Die Person links \n von dir mischt dir \n ein Getränk", "Ziel" };
    #endregion
    /// <summary>
    /// A picks one of these at random to replace the text of an A field.
    /// </summary>
    private string[] Aktionen = new string[] { "Tanze Ballet", " 6 Dinge die dein \n rechter Nachbar \n nicht sagt", "Erkläre 1 Minute \n lang genau wie \n Sex funktioniert", "Eine Runde \n Motorboot fahren \n bei einem Mädchen \n deiner Wahl", "Finde ein Wort \n mit 5 mal E", "Singe ein Lied \n deiner Wahl \n ohne Nomen" };
    private void Start()
    {
        Zusatz = new Vector3(0, 0, 0);
        // Pieces 1 to 3 get fixed offsets and later pieces a small random one, so pieces on the
        // same field sit apart; piece 0 gets no offset.
        if (SpielerZahl == 1)
        {
            Zusatz = new Vector3(0.25f, 0, 0);
        }
        else if (SpielerZahl == 2)
        {
            Zusatz = new Vector3(0, 0, -0.25f);
        }
        else if (SpielerZahl == 3)
        {
            Zusatz = new Vector3(0.25f, 0, -0.25f);
        }
        else if (SpielerZahl > 3)
        {
            Zusatz = new Vector3(Random.Range(.07f, .17f), 0, -Random.Range(.07f, .17f));
        }
        Feld = Feld % 51;
        transform.position = new Vector3(Felder[Feld].x, 0, Felder[Feld].y) + Zusatz;
        // An object named Aufgaben must be in the scene; all pieces write their task text to the
        // object found here.
        AufgabenText = GameObject.Find("Aufgaben").GetComponent<TextMesh>();
    }
    public void gewurfelt(int Zahl)
    {
        Feld += Zahl;
        // The move wraps after 51, so a piece on field 48 rolling 5 ends on field 1.
        Feld = Feld % 52;
        transform.position = new Vector3(Felder[Feld].x, 0, Felder[Feld].y) + Zusatz;
        AufgabenText.text = Aufgaben[Feld];

        // Tasks are matched by their text, so repeated tasks such as the three A fields share one
        // effect.
        if (Aufgaben[Feld] == "A")
        {
            // The 0.8 s delay leaves the landed task visible before it is replaced or the piece
            // moves.
            Invoke("A", 0.8f);
            Wechsel.SetActive(true);
            Wechsel.GetComponent<WechselScript>().SpielerScript = gameObject.GetComponent<Spieler>();
        }
        else if (Aufgaben[Feld] == "4 Felder zurück")
        {
            Felderzurück = 4;
            Invoke("FelderZuruck", 0.8f);
        }
        else if (Aufgaben[Feld] == "Regel")
        {
            // Regel = 3 lasts until the turn has reached this player three times.
            Regel = 3;
        }
        else if (Aufgaben[Feld] == "1 Runde aussetzen :(")
        {
            // Aussetzten makes Wurfel skip this player at its next turn change.
            Aussetzten = true;
        }
        else if (Aufgaben[Feld] == "Namen verboten!")
        {
            NamenVerboten = 3;
        }
        else if (Aufgaben[Feld] == "2 Felder zurück")
        {
            Felderzurück = 2;
            Invoke("FelderZuruck", 0.8f);
        }
        else if (Aufgaben[Feld] == "Questionmaster")
        {
            QuestionMaster = 3;
        }
        else if (Aufgaben[Feld] == "Rede im Dialekt \n deiner Wahl bis \n zur nächsten Runde")
        {
            Dialekt = true;
        }
        else if (Aufgaben[Feld] == "Ziel")
        {
            // From the goal field 51, going back 51 returns the piece to field 0, Start.
            Felderzurück = 51;
            Invoke("FelderZuruck", 0.8f);
        }
    }

    /// <summary>
    /// Moves back and shows the new field's text, but does not apply that field's task. Landing on
    /// field 9 (4 back) ends on field 5, and landing on field 18 (2 back) ends on field 16.
    /// </summary>
    private void FelderZuruck()
    {
        Feld -= Felderzurück;
        transform.position = new Vector3(Felder[Feld].x, 0, Felder[Feld].y) + Zusatz;
        AufgabenText.text = Aufgaben[Feld];
    }

    /// <summary>
    /// Public so that WechselScript can pick a new action on a click.
    /// </summary>
    public void A()
    {
        AufgabenText.text = Aktionen[Random.Range(0, Aktionen.Length)];
    }
}
