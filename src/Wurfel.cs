/*
 * Rolls a physical die and advances the turn. Werfen drops the die with a random spin, and
 * AmWurfeln polls its rotation until it stops changing. Ende then reads the top face, moves the
 * current player with gewurfelt and steps to the next player, counting down each timed task on the
 * way. DarfWurfeln is the lock shared with Hold and NeuerSpieler: it is false while the die is in
 * the air or the add-player form is open.
 */
using System.Collections;
using UnityEngine;

public class Wurfel : MonoBehaviour
{
    [SerializeField] Hold HoldScript;
    [SerializeField] TextMesh Text, InfoText, ExtraText;
    public Spieler Player;
    public bool DarfWurfeln;
    private Rigidbody Body;
    private Vector3 Pos;
    /// <summary>
    /// Index into Hold's arrays of the player whose throw comes next; it starts at 0.
    /// </summary>
    private int SpielerAnDerReihe;
    public int sdfh;

    void Start()
    {
        Body = GetComponent<Rigidbody>();
        DarfWurfeln = false;
    }

    private void Ende()
    {
        // Angles are rounded to the nearest 10° and wrapped, e.g. x = 357 rounds to 360 and then
        // wraps to 0, and z = 268 rounds to 270, giving face 5.
        Vector3 Euler = transform.eulerAngles;
        Vector3 Round = new Vector3(Mathf.Round(Euler.x / 10) * 10, Mathf.Round(Euler.y / 10) * 10, Mathf.Round(Euler.z / 10) * 10);
        Round = new Vector3(Round.x % 360, Round.y % 360, Round.z % 360);
        int Zahl;

        // Each face is recognised by its rounded x and z; a die resting on an edge or corner
        // matches none of them.
        if (Round.x == 0 && Round.z == 0 || Round.x == 180 && Round.z == 180)
        {
            Zahl = 3;
        }
        else if (Round.x == 0 && Round.z == 270 || Round.x == 180 && Round.z == 90)
        {
            Zahl = 5;
        }
        else if (Round.x == 0 && Round.z == 90 || Round.x == 180 && Round.z == 270)
        {
            Zahl = 2;
        }
        else if (Round.x == 180 && Round.z == 0 || Round.x == 0 && Round.z == 180)
        {
            Zahl = 4;
        }

        else if (Round.x == 270)
        {
            Zahl = 6;
        }
        else if (Round.x == 90)
        {
            Zahl = 1;
        }
        else
        {
            // No face matched, so the die is thrown again from the drop point; Pos is reset so the
            // next poll compares against fresh angles.
            transform.position = new Vector3(0, 6, -1.64f);
            Body.AddTorque(new Vector3(Random.Range(0, 50), Random.Range(0, 50), Random.Range(0, 50)));
            Body.AddForce(new Vector3(Random.Range(-10, 20), 0, Random.Range(-10, 20)));
            Pos = new Vector3(0.0f, 0, 10.0f);
            Invoke("AmWurfeln", 1.0f);
            return;
        }
        // Only a recognised face frees the die and moves the current player, so no click starts a
        // second throw while the die is thrown again.
        DarfWurfeln = true;
        Player = HoldScript.AlleSpieler[SpielerAnDerReihe].GetComponent<Spieler>();
        Player.gewurfelt(Zahl);
        Spieler S;
        int Schritte = 0;
        do
        {
            Schritte++;
            SpielerAnDerReihe += 1;
            // Wraps past the last player, e.g. with 3 players index 2 goes to 0.
            SpielerAnDerReihe = SpielerAnDerReihe % HoldScript.AnzahlSpieler;
            S = HoldScript.AlleSpieler[SpielerAnDerReihe].GetComponent<Spieler>();
            if (S.Regel > 0)
            {
                if (S.Regel == 1)
                    StartCoroutine(Meldung(HoldScript.SpielerNamen[SpielerAnDerReihe] + "s \n Regel aufgehoben"));
                S.Regel--;
            }
            if (S.NamenVerboten > 0)
            {
                if (S.NamenVerboten == 1)
                {
                    StartCoroutine(Meldung(HoldScript.SpielerNamen[SpielerAnDerReihe] + ": \n Namen erlaubt"));
                }
                S.NamenVerboten--;
            }
            if (S.QuestionMaster > 0)
            {
                if (S.QuestionMaster == 1)
                    StartCoroutine(Meldung(HoldScript.SpielerNamen[SpielerAnDerReihe] + ": \n Questionmaster beendet"));
                S.QuestionMaster--;
            }
            if (S.Aussetzten)
            {
                // The flag is cleared 0.03 s later, after the loop condition below has already
                // seen it and skipped this player.
                StartCoroutine(AussetzenAufheben(SpielerAnDerReihe));
            }
            // Dialekt ends as soon as the turn reaches this player again.
            if (S.Dialekt)
            {
                StartCoroutine(Meldung(HoldScript.SpielerNamen[SpielerAnDerReihe] + ": \n Dialekt beendet"));
                S.Dialekt = false;
            }
        }
        // A player reached again in the same pass still has the flag, so the pass ends after one full
        // round: when every player must sit out, each is passed over once.
        while (S.Aussetzten == true && Schritte <= HoldScript.AnzahlSpieler);
        InfoText.text = HoldScript.SpielerNamen[SpielerAnDerReihe] + " darf würfeln";
        // The die is parked without gravity until the next Werfen turns gravity back on.
        Body.useGravity = false;
        transform.position = new Vector3(2, 1, -4);
    }

    IEnumerator Meldung(string Nachricht)
    {
        ExtraText.text = Nachricht;
        yield return new WaitForSeconds(2.5f);
        ExtraText.text = string.Empty;
    }

    IEnumerator AussetzenAufheben(int Nummer)
    {
        yield return new WaitForSeconds(.03f);
        HoldScript.AlleSpieler[Nummer].GetComponent<Spieler>().Aussetzten = false;
    }

    public IEnumerator Werfen()
    {
        // Waits until the frame's other click handlers have run, so any change to DarfWurfeln they
        // made is seen here.
        yield return new WaitForEndOfFrame();
        if (DarfWurfeln == true)
        {
            HoldScript.Wechsel.SetActive(false);
            Text.text = string.Empty;
            transform.position = new Vector3(0, 6, -1.64f);
            // The int overloads of Random.Range exclude the maximum, so each torque part is 0 to
            // 49 and each force part is -10 to 19.
            Body.AddTorque(new Vector3(Random.Range(0, 50), Random.Range(0, 50), Random.Range(0, 50)));
            Body.AddForce(new Vector3(Random.Range(-10, 20), 0, Random.Range(-10, 20)));
            Body.useGravity = true;
            DarfWurfeln = false;
            Pos = new Vector3(0.0f, 0, 10.0f);
            Invoke("AmWurfeln", 1.0f);
        }
    }

    private void AmWurfeln()
    {
        // If the angles match the sample taken 0.5 s earlier, the die counts as at rest and is
        // read; Unity's Vector3 equality allows a tiny tolerance.
        if (Pos == transform.eulerAngles)
        {
            Ende();
        }
        else
        {
            Pos = transform.eulerAngles;
            Invoke("AmWurfeln", 0.5f);
        }
    }
}
