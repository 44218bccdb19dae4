/*
 * Shows a message by activating a text panel and writing into its child Text. A null or empty
 * message leaves the panel as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    [SerializeField] private GameObject textObject;

    private Text textMessage;

    private void Start()
    {
        textMessage = textObject.GetComponentInChildren<Text>();
    }

    public void ShowText(string text)
    {
        if (string.IsNullOrEmpty(text)) return;
        textObject.SetActive(true);
        // The Text is looked up again because ShowText can be called from GameManager.Awake,
        // through TaskController.Init, before this Start has filled textMessage.
        textObject.GetComponentInChildren<Text>().text = text;
    }
}
