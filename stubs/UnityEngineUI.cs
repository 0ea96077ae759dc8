// Stand-in for the Unity engine's UI, events, event system and scene manager: a plain replacement
// written from the game's scripts, with only the members they call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>The host's click sets it to the clicked object.</summary>
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene goes at the end of the frame and the one built at this index comes.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = string.Empty;

        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;

        public Color color;
    }

    /// <summary>A click does nothing while the button is not interactable or not active.</summary>
    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        public bool interactable = true;
    }

    /// <summary>Its text is the text that its text component shows.</summary>
    public class InputField : Component
    {
        public enum ContentType
        {
            Standard
        }

        public enum InputType
        {
            Standard
        }

        public Text textComponent;

        public ContentType contentType;

        public int characterLimit;

        public InputType inputType;

        public TouchScreenKeyboardType keyboardType;

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }
    }
}
