/*
 * Opens the colour palette for one player row and stores that row's index in Hold, so Hold.Offnen
 * recolours the matching button.
 */
using UnityEngine;

public class FarbButton : MonoBehaviour
{
    GameObject Farbauswahl;
    public Hold HoldScript;
    public int Zahl;

    void Start()
    {
        Farbauswahl = gameObject.transform.parent.parent.GetChild(5).gameObject;
    }

    public void FarbauswahlOffnen()
    {
        HoldScript.ButtonAusgewahlt = Zahl;
        Farbauswahl.SetActive(true);
    }
}
