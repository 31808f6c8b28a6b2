/*
 * Clicking this object's collider hides the colour palette.
 */
using UnityEngine;

public class Unnotig : MonoBehaviour
{
    [SerializeField] GameObject Farbauswahl;

    private void OnMouseDown()
    {
        Farbauswahl.SetActive(false);
    }
}
