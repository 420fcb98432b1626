// A plain stand-in for the Unity engine, which is not rebuilt: the UI, its events and scene loading.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action calls;

        public void AddListener(Action call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }

    public class UnityEvent<T0>
    {
        private Action<T0> calls;

        public void AddListener(Action<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public string text = "";
        public int caretPosition;
        public SubmitEvent onEndEdit = new SubmitEvent();

        public bool isFocused { get; private set; }

        // Focus starts with the caret at the start of the text
        public void ActivateInputField()
        {
            isFocused = true;
            caretPosition = 0;
        }

        public void DeactivateInputField()
        {
            isFocused = false;
        }

        public void MoveTextEnd(bool shift)
        {
            caretPosition = text.Length;
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        protected virtual void LateUpdate()
        {
        }

        // The keys the player types go in at the caret
        public void Type(string keys)
        {
            text = text.Insert(caretPosition, keys);
            caretPosition += keys.Length;
        }

        // Enter ends the edit
        public void PressEnter()
        {
            DeactivateInputField();
            onEndEdit.Invoke(text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes in build order, each laid out by the start as its scene file would be
        public static readonly List<(string name, Action layOut)> buildScenes = new List<(string name, Action layOut)>();

        public static void LoadScene(string sceneName)
        {
            LoadScene(buildScenes.FindIndex(scene => scene.name == sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            buildScenes[sceneBuildIndex].layOut();
        }
    }
}
