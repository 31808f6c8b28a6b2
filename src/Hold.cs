/*
 * Drives the setup screen and the game start. ChangeText grows or shrinks a list of name fields
 * and colour buttons to match a typed player count. StartGame turns each row into a Spieler piece,
 * and Offnen applies palette colours. Row i of InputHold and row i of ButtonHold are created and
 * destroyed together, and their index becomes the player's SpielerZahl and its slot in AlleSpieler
 * and SpielerNamen, which Wurfel and NeuerSpieler read and extend. Clicking this object's collider
 * throws the die.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hold : MonoBehaviour
{
    public GameObject Wechsel, Spieler;
    [SerializeField] TextMesh InfoText;
    [SerializeField] GameObject Eingabe, Platte;
    [SerializeField] Wurfel WurfelScript;
    [SerializeField] GameObject EingabeFeld,FarbButton, InputHold, ButtonHold, Farbauswahl;
    [SerializeField] Image NeuerSpielerFarbe;
    [SerializeField] GameObject[] SonstigesCanvas;
    public GameObject[] AlleSpieler;
    public string[] SpielerNamen;
    /// <summary>
    /// ButtonAusgewahlt is the row index last set by a FarbButton; Offnen recolours that row's
    /// button.
    /// </summary>
    public int AnzahlSpieler, ButtonAusgewahlt;

    void Start()
    {
        AnzahlSpieler = 0;
    }

    public void StartGame()
    {
        // With zero players nothing happens, so the die stays locked.
        if (AnzahlSpieler != 0)
        {
            AlleSpieler = new GameObject[AnzahlSpieler];
            SpielerNamen = new string[AnzahlSpieler];
            
            for (int i = 0; i < AnzahlSpieler; i++)
            {
                // A row's text child is found by name: if child 1 is the placeholder, the typed
                // text is child 2, otherwise it is child 1.
                if (InputHold.transform.GetChild(i).GetChild(1).name == "Placeholder")
                {
                    SpielerNamen[i] = InputHold.transform.GetChild(i).GetChild(2).GetComponent<Text>().text;
                }
                else
                {
                    SpielerNamen[i] = InputHold.transform.GetChild(i).GetChild(1).GetComponent<Text>().text;
                }
                // An empty name becomes a numbered default, e.g. row i = 2 gives Spieler3.
                if (SpielerNamen[i] == string.Empty)
                {
                    SpielerNamen[i] = "Spieler" + (i + 1).ToString();
                }
                // These fields are set after Instantiate but before the piece's Start runs, so
                // Start places it using this SpielerZahl.
                AlleSpieler[i] = Instantiate(Spieler);
                AlleSpieler[i].GetComponent<Spieler>().SpielerZahl = i;
                AlleSpieler[i].GetComponent<Spieler>().Wechsel = Wechsel;
                AlleSpieler[i].GetComponent<MeshRenderer>().material.color = ButtonHold.transform.GetChild(i).GetComponent<Image>().color;
            }
            // Only now may the die be thrown; Wurfel's turn index starts at 0, which matches this
            // text.
            WurfelScript.DarfWurfeln = true;
            InfoText.text = SpielerNamen[0] + " darf würfeln";
            for (int i = 0; i < SonstigesCanvas.Length; i++)
            {
                SonstigesCanvas[i].SetActive(false);
            }
            InputHold.SetActive(false);
            ButtonHold.SetActive(false);
            Platte.SetActive(false);
        }
    }

    public void ChangeText(string NewText)
    {
        if (NewText != string.Empty)
        {
            // int.Parse throws on text that is not a whole number.
            int NeueZahl = int.Parse(NewText);

            if (NeueZahl > AnzahlSpieler)
            {
                // Only the missing rows are added; going from 2 to 4 players creates rows 2 and 3
                // at y = -80 and -120.
                for (int i = AnzahlSpieler; i < NeueZahl; i++)
                {
                    GameObject Kopie = Instantiate(EingabeFeld, InputHold.transform);
                    Kopie.transform.localPosition = new Vector3(0, -i * 40, 0);
                    Kopie.transform.GetChild(0).GetComponent<Text>().text = "Spielername" + (i + 1).ToString();

                    Kopie = Instantiate(FarbButton, ButtonHold.transform);
                    Kopie.transform.localPosition = new Vector3(0, -i * 40, 0);
                    Kopie.GetComponent<Image>().color = Random.ColorHSV();
                    // Each button opens the palette and knows its own row, so a palette pick lands
                    // on that row.
                    Kopie.GetComponent<Button>().onClick.AddListener(Kopie.GetComponent<FarbButton>().FarbauswahlOffnen);
                    Kopie.GetComponent<FarbButton>().Zahl = i;
                    Kopie.GetComponent<FarbButton>().HoldScript = gameObject.GetComponent<Hold>();
                }
            }
            else if (NeueZahl < AnzahlSpieler)
            {
                // i counts the rows to keep: going from 5 to 2, j = 0 and 1 are kept and j = 2, 3
                // and 4 are destroyed. Destroy takes effect at the end of the frame, so childCount
                // and the child indices stay fixed during the loop.
                int i = NeueZahl;

                for (int j = 0; j < InputHold.transform.childCount; j++)
                {
                    if (i > 0)
                    {
                        i--;
                    }
                    else
                    {
                        Destroy(InputHold.transform.GetChild(j).gameObject);
                        Destroy(ButtonHold.transform.GetChild(j).gameObject);
                    }
                }
            }
            AnzahlSpieler = NeueZahl;
        }
        else
        {
            // Clearing the field removes every row.
            AnzahlSpieler = 0;

            for (int i = 0; i < InputHold.transform.childCount; i++)
            {
                Destroy(InputHold.transform.GetChild(i).gameObject);
                Destroy(ButtonHold.transform.GetChild(i).gameObject);
            }
        }
    }

    private void OnMouseDown()
    {
        StartCoroutine(WurfelScript.Werfen());
    }
    public void Offnen(int FarbNummer)
    {
        // An active InputHold means the setup screen is open, so the pick recolours a row button;
        // otherwise it goes to the NeuerSpielerFarbe image.
        if (InputHold.activeInHierarchy)
        {
            // Palette entry FarbNummer is child FarbNummer + 1.
            ButtonHold.transform.GetChild(ButtonAusgewahlt).GetComponent<Image>().color = Farbauswahl.transform.GetChild(FarbNummer + 1).GetComponent<Image>().color;
        }
        else
        {
            NeuerSpielerFarbe.color = Farbauswahl.transform.GetChild(FarbNummer + 1).GetComponent<Image>().color;
        }
    }
    public void schliesen()
    {
        Farbauswahl.SetActive(false);
    }
}
