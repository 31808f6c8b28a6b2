/*
 * Adds a player while a game is running. Clicking the object opens a form only while the die may
 * be thrown, and it locks the die until Hinzufugen or Abbruch undo the same set of UI changes.
 * Hinzufugen appends the new player to Hold's arrays, where Wurfel's turn order picks it up.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeuerSpieler : MonoBehaviour
{
    [SerializeField] Hold HoldScript;
    [SerializeField] GameObject HinzufugenLayout, Farbauswahl;
    [SerializeField] Text NameText, FeldText;
    [SerializeField] Wurfel WurfelScript;
    [SerializeField] Image FarbButton;
    [SerializeField] GameObject Deckplatte, Schrift;

    private void OnMouseDown()
    {
        // The form opens only between throws.
        if (WurfelScript.DarfWurfeln)
        {
            HinzufugenLayout.SetActive(true);
            WurfelScript.DarfWurfeln = false;
            FarbButton.color = Random.ColorHSV();
            Deckplatte.transform.position = new Vector3(0, 6.5f, -5.2f);
            Deckplatte.SetActive(true);
            Deckplatte.GetComponent<Collider>().enabled = false;
            Schrift.SetActive(false);

        }
    }

    public void Hinzufugen()
    {
        if (FeldText.text == string.Empty) return;
        // Non-numeric text makes int.Parse throw here, before any player is added.
        int Feld = int.Parse(FeldText.text);
        // The new player's index is the old count, e.g. with 3 players it gets index 3 and
        // SpielerZahl 3.
        int Zahl = HoldScript.AnzahlSpieler;
        HoldScript.AnzahlSpieler++;
        // The arrays are replaced by copies one longer; Wurfel reads them through Hold and wraps
        // by AnzahlSpieler, so the new player joins the rotation.
        string[] AlteNamen = HoldScript.SpielerNamen;
        HoldScript.SpielerNamen = new string[Zahl + 1];
        GameObject[] AlteSpieler = HoldScript.AlleSpieler;
        HoldScript.AlleSpieler = new GameObject[Zahl + 1];
        int i = 0;
        for (; i < Zahl; i++)
        {
            HoldScript.SpielerNamen[i] = AlteNamen[i];
            HoldScript.AlleSpieler[i] = AlteSpieler[i];
        }
        // An empty name is stored as is, without the numbered default that StartGame uses.
        HoldScript.SpielerNamen[i] = NameText.text;
        HoldScript.AlleSpieler[i] = Instantiate(HoldScript.Spieler);
        // Spieler.Start wraps this value with % 51, so an entry of 60 places the piece on field 9.
        HoldScript.AlleSpieler[i].GetComponent<Spieler>().Feld = Feld;
        HoldScript.AlleSpieler[i].GetComponent<Spieler>().SpielerZahl = Zahl;
        HoldScript.AlleSpieler[i].GetComponent<Spieler>().Wechsel = HoldScript.Wechsel;
        HoldScript.AlleSpieler[i].GetComponent<MeshRenderer>().material.color = FarbButton.color;
        HinzufugenLayout.SetActive(false);
        WurfelScript.DarfWurfeln = true;
        Farbauswahl.SetActive(false);
        Deckplatte.SetActive(false);
        Schrift.SetActive(true);
    }

    public void Farbe()
    {
        Farbauswahl.SetActive(true);
    }

    /// <summary>
    /// Undoes what OnMouseDown changed without adding anyone.
    /// </summary>
    public void Abbruch()
    {
        HinzufugenLayout.SetActive(false);
        WurfelScript.DarfWurfeln = true;
        Farbauswahl.SetActive(false);
        Deckplatte.SetActive(false);
        Schrift.SetActive(true);
    }
}
