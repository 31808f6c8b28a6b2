/*
 * Checks typed text against a fixed word, ignoring the case of the input. A match loads the scene
 * with build index 1 in place of the current one; otherwise an error message is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Passwort : MonoBehaviour
{
    [SerializeField] Text Textt, Text2;

    public void Abfrage()
    {
        if (Text2.text.ToLower() == "password-placeholder")
        {
            SceneManager.LoadScene(1, LoadSceneMode.Single);
        }
        else
        {
            Textt.text = "Passwort ist falsch";
        }
    }
}
