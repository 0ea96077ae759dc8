/*
 * Lets a player edit a name label with the on-screen keyboard. _onPointerUp takes the selected
 * object's child named "Text", saves its text, clears it and opens the keyboard. Update then
 * copies the typed text into the label while the keyboard is open. If the keyboard closes with
 * nothing typed, the saved name is put back.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour
{
    public Text selectedText;
    private GameObject selected;
    private TouchScreenKeyboard keyboard;
    private string lastName = string.Empty;
     
	// Update is called once per frame
	void Update () {
	    if (keyboard != null && !keyboard.done && selected != null)
        {
            selected.GetComponent<Text>().text = keyboard.text;
        }

	    // This runs every frame after the keyboard closes empty, so the label keeps being reset to
	    // lastName until another tap opens a new keyboard.
	    if (keyboard != null && keyboard.done && keyboard.text.Equals(string.Empty))
	    {
            selected.GetComponent<Text>().text = lastName;
	    }
	}

    public void _onPointerUp()
    {
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            selected = EventSystem.current.currentSelectedGameObject.transform.FindChild("Text").gameObject;
            lastName = selected.GetComponent<Text>().text;
            selected.GetComponent<Text>().text = string.Empty;
            keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false);
        }
    }
}
