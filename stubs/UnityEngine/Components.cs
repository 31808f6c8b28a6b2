// Stand-in for the Unity engine, not Unity's code: the components, UI and scene loading that the
// scripts in src/ call, written from those calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
    }

    public class Material
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material material { get; private set; } = new Material();

        internal override Component Copy()
        {
            var copy = (MeshRenderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    // Plain physics for the die: torque spins the body, the spin dies down, and at rest every angle
    // is snapped to a multiple of 90 degrees in [0, 360). Its flight is not simulated.
    public class Rigidbody : Component
    {
        Vector3 spin;
        public bool useGravity { get; set; }

        public void AddTorque(Vector3 torque) => spin = spin + torque * 40;

        public void AddForce(Vector3 force)
        {
        }

        internal void Step(float deltaTime)
        {
            if (spin == new Vector3()) return;
            Vector3 angles = transform.eulerAngles + spin * deltaTime;
            spin = spin * Math.Max(0, 1 - 10 * deltaTime);
            if (Math.Abs(spin.x) + Math.Abs(spin.y) + Math.Abs(spin.z) < 30)
            {
                spin = new Vector3();
                angles = new Vector3(Mathf.Round(angles.x / 90) * 90, Mathf.Round(angles.y / 90) * 90, Mathf.Round(angles.z / 90) * 90);
            }
            transform.eulerAngles = new Vector3((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Component
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        internal override Component Copy()
        {
            var copy = (Button)base.Copy();
            copy.onClick = new ButtonClickedEvent();
            copy.onClick.listeners.AddRange(onClick.listeners);
            return copy;
        }

        public class ButtonClickedEvent
        {
            internal readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        // Drops the current scene and builds the one with that build index.
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.LoadScene(sceneBuildIndex);
    }
}
