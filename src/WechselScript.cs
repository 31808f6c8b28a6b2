/*
 * Clicking this object shows a new random action for the piece that last landed on an A field.
 */
using UnityEngine;

public class WechselScript : MonoBehaviour
{
    public Spieler SpielerScript;
    private void OnMouseDown()
    {
        SpielerScript.A();
    }
}
