// Stand-in for the Unity engine API (UnityEngine.UI): texts, images, buttons, input fields and
// drop-downs, holding their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Its text is shown by textComponent; each change is announced to onValueChanged.</summary>
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public Text textComponent;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string value = "";
        public string text
        {
            get { return value; }
            set
            {
                if (this.value == (value ?? "")) return;
                this.value = value ?? "";
                if (textComponent) textComponent.text = this.value;
                onValueChanged.Invoke(this.value);
            }
        }
    }

    /// <summary>Choosing an option shows its text in captionText and is announced to onValueChanged.</summary>
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();
        int selected;
        public int value
        {
            get { return selected; }
            set
            {
                selected = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }
        public void RefreshShownValue()
        {
            if (captionText && selected >= 0 && selected < options.Count) captionText.text = options[selected].text;
        }
    }
}
