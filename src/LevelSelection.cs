/*
 * Only holds public references to a button, a text label and two lock objects, with no logic of
 * its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public Button button;
    public TextMeshProUGUI highscoreText;
    public GameObject lockImage;
    public GameObject lockUpperPart;
}
