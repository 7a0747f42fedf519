using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenbedor.UI;

namespace Host
{
    /// <summary>
    /// The engine's part: registers the scene builders, loads the first scene, runs the frame loop
    /// and turns typed commands into the player's input.
    /// </summary>
    public class GameHost
    {
        private readonly StringBuilder captured = new StringBuilder();
        private readonly TextWriter console;
        public bool Quit { get; private set; }

        /// <param name="echo">false keeps what the game prints out of the console (tests read it from Run).</param>
        public GameHost(int seed = 0, bool echo = true)
        {
            console = echo ? Console.Out : TextWriter.Null;
            Console.SetOut(new Tee(console, captured));
            EngineLoop.Reset();
            UnityEngine.Random.InitState(seed);
            Application.IsQuitting = false;
            Application.OnQuit = () => Quit = true;
            Scenes.Register();
            SceneManager.LoadScene(Misc.SceneNames.InitialScreen.ToString());
            EngineLoop.Frame();
        }

        /// <summary>Runs one command line and returns what the game printed meanwhile.</summary>
        public string Run(string line)
        {
            captured.Clear();
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
            switch (words[0])
            {
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "screen": PrintScreen(); break;
                case "click": Click(arg); break;
                case "tap": Tap(arg); break;
                case "choose": Choose(words[1], int.Parse(words[2])); break;
                case "objects": PrintObjects(arg); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine($"unknown command '{words[0]}'"); break;
            }
            return captured.ToString();
        }

        public void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / EngineLoop.FrameStep - 1e-4);
            for (int i = 0; i < frames && !Quit; i++) EngineLoop.Frame();
        }

        private static IEnumerable<T> Active<T>(string name) where T : Component =>
            Resources.FindObjectsOfTypeAll<T>().Where(c => c.gameObject.activeInHierarchy && c.name == name);

        private void Click(string name)
        {
            var button = Active<Button>(name).FirstOrDefault(b => b.enabled && b.interactable);
            if (button == null)
            {
                Console.WriteLine($"no active button '{name}'");
                return;
            }
            button.onClick.Invoke();
            EngineLoop.Frame();
        }

        private void Tap(string name)
        {
            var cam = Camera.main;
            var target = UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.name == name && c.enabled)
                .OrderBy(c => cam ? Vector3.Distance(cam.transform.position, c.bounds.center) : 0f).FirstOrDefault();
            if (target == null || cam == null)
            {
                Console.WriteLine(cam == null ? "no main camera" : $"no active object '{name}'");
                return;
            }
            Input.SetMouseDown(0, cam.WorldToScreenPoint(target.bounds.center));
            EngineLoop.Frame();
        }

        private void Choose(string name, int option)
        {
            var dropdown = Active<TMP_Dropdown>(name).FirstOrDefault();
            if (dropdown == null)
            {
                Console.WriteLine($"no active dropdown '{name}'");
                return;
            }
            dropdown.value = option;
            EngineLoop.Frame();
        }

        private void PrintScreen()
        {
            Console.WriteLine("scenes: " + string.Join(", ", SceneManager.LoadedScenes.Select(s => s.name)));
            var showing = Resources.FindObjectsOfTypeAll<Entity>().Where(e => e.IsShowing).ToList();
            foreach (var entity in showing)
            {
                Console.WriteLine(entity.GetType().Name);
                PrintContents(entity.transform, true);
            }
            var loose = new StringWriter();
            foreach (var root in SceneManager.LoadedScenes.Concat(new[] { default(Scene) }).SelectMany(RootsOf))
                PrintContents(root, false, loose);
            if (loose.ToString().Length > 0) Console.Write("(outside screens)" + Environment.NewLine + loose);
        }

        private static IEnumerable<Transform> RootsOf(Scene scene) =>
            scene.IsValid() ? scene.GetRootGameObjects().Select(g => g.transform)
                : EngineLoop.AllObjects().Where(g => g.transform.parent == null && !SceneManager.LoadedScenes.Contains(g.scene)).Select(g => g.transform);

        /// <summary>Buttons, dropdowns and texts under t, stopping at nested entities.</summary>
        private static void PrintContents(Transform t, bool isEntityRoot, TextWriter to = null)
        {
            to ??= Console.Out;
            if (!t.gameObject.activeInHierarchy) return;
            if (!isEntityRoot && t.GetComponent<Entity>() != null) return;
            foreach (var c in t.GetComponents<Component>())
            {
                switch (c)
                {
                    case Button b when b.enabled:
                        var sprite = b.GetComponent<Image>()?.sprite;
                        to.WriteLine($"  button {b.name}" + (sprite ? $" [{sprite.name}]" : "") + (b.interactable ? "" : " (locked)"));
                        break;
                    case TMP_Dropdown d:
                        to.WriteLine($"  dropdown {d.name}: {d.value} of " + string.Join(" | ", d.options.Select(o => o.text)));
                        break;
                    case TMP_Text tmp when tmp.enabled && !string.IsNullOrEmpty(tmp.text) && !(tmp is TextMeshPro):
                        to.WriteLine($"  text {tmp.name}: {tmp.text}");
                        break;
                    case Text text when text.enabled && !string.IsNullOrEmpty(text.text):
                        to.WriteLine($"  text {text.name}: {text.text}");
                        break;
                }
            }
            foreach (Transform child in t) PrintContents(child, false, to);
        }

        private void PrintObjects(string filter)
        {
            foreach (var go in EngineLoop.AllObjects().Where(g => g.activeInHierarchy))
            {
                if (go.GetComponent<Collider>() == null && go.GetComponent<Renderer>() == null) continue;
                if (filter != null && !go.name.Contains(filter)) continue;
                var label = go.GetComponentInChildren<TextMeshPro>();
                Console.WriteLine($"{go.name} [{go.tag}] {go.transform.position}" + (label && label.text != "" ? $" \"{label.text}\"" : ""));
            }
        }

        /// <summary>Writes to the console and keeps a copy of what the last command printed.</summary>
        private class Tee : TextWriter
        {
            private readonly TextWriter a;
            private readonly StringBuilder b;
            public Tee(TextWriter a, StringBuilder b) { this.a = a; this.b = b; }
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char value) { a.Write(value); b.Append(value); }
            public override void Write(string value) { a.Write(value); b.Append(value); }
            public override void WriteLine(string value) { a.WriteLine(value); b.Append(value).Append('\n'); }
        }
    }
}
