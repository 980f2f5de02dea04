// Stand-in for Unity: the screen and the pointer. Not a Unity API — the text console that drives the game
// (show / click / type / set / wait / frame / help / quit), used by the program and by the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        static int shown;   // Log lines already printed by Execute / Run

        const string HelpText =
            "commands:\n" +
            "  show              list the active UI under Canvas\n" +
            "  click NAME [N]    press the N-th active button named NAME (or whose label is NAME), top panel first\n" +
            "  type NAME TEXT    fill the input field NAME\n" +
            "  set NAME VALUE    move the slider NAME / choose option VALUE of the dropdown NAME\n" +
            "  wait SECONDS      let simulated time pass\n" +
            "  frame             run one frame\n" +
            "  help              this list\n" +
            "  quit              leave";

        /// <summary>The active UI under the scene object "Canvas", one line per active object.</summary>
        public static string Show()
        {
            var canvas = GameObject.Find("Canvas");
            if (canvas == null) return "(no active Canvas)";
            var lines = new List<string>();
            foreach (var ch in canvas.rt.children) ShowTree(ch.go, 0, lines);
            return string.Join("\n", lines);
        }

        static void ShowTree(GameObject g, int depth, List<string> lines)
        {
            if (!g.self) return;
            var s = new string(' ', depth * 2) + g.name;
            var text = g.GetComponent<Text>();
            if (text != null) s += ": \"" + OneLine(text.text) + "\"" + Look(text, g.GetComponent<Shadow>());
            var image = g.GetComponent<Image>();
            if (image != null && image.sprite != null) s += " [sprite " + image.sprite.name + "]";
            var button = g.GetComponent<Button>();
            if (button != null) s += button.interactable ? " [button]" : " [button, disabled]";
            var input = g.GetComponent<InputField>();
            if (input != null) s += " [input \"" + OneLine(input.text) + "\"]";
            var slider = g.GetComponent<Slider>();
            if (slider != null) s += " [slider " + Num(slider.value) + " (" + Num(slider.minValue) + ".." + Num(slider.maxValue) + ")]";
            var drop = g.GetComponent<Dropdown>();
            if (drop != null)
                s += " [dropdown " + drop.value + ": " + (drop.value >= 0 && drop.value < drop.options.Count ? OneLine(drop.options[drop.value].text) : "") + "]";
            lines.Add(s);
            foreach (var ch in g.rt.children) ShowTree(ch.go, depth + 1, lines);
        }

        // a text's size, style, colour and shadow, where the view or the game set them
        static string Look(Text t, Shadow shadow)
        {
            var parts = new List<string>();
            if (t.styled)
            {
                parts.Add("size " + t.fontSize);
                parts.Add(t.fontStyle == FontStyle.BoldAndItalic ? "bold italic" : t.fontStyle.ToString().ToLowerInvariant());
                parts.Add("colour " + Num2(t.color.r) + "/" + Num2(t.color.g) + "/" + Num2(t.color.b));
            }
            if (shadow != null) parts.Add("shadow " + Num(shadow.effectDistance.x) + "/" + Num(shadow.effectDistance.y));
            return parts.Count == 0 ? "" : " (" + string.Join(", ", parts) + ")";
        }

        static string Num2(float v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }
        static string OneLine(string s) { return (s ?? "").Replace("\r", "").Replace("\n", "\\n"); }
        static string Num(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

        // active objects under Canvas: its children from the last (top) to the first, each depth-first
        static List<GameObject> TopFirst()
        {
            var res = new List<GameObject>();
            var canvas = GameObject.Find("Canvas");
            if (canvas == null) return res;
            for (int i = canvas.rt.children.Count - 1; i >= 0; i--) canvas.rt.children[i].go.Walk(res, false);
            return res;
        }

        /// <summary>Runs one console command and then one frame; returns what it printed, Debug lines included.</summary>
        public static string Execute(string line)
        {
            var output = new List<string>();
            var previous = capture;
            capture = output;
            try
            {
                line = (line ?? "").Trim();
                if (line.Length == 0) return "";
                int sp = line.IndexOf(' ');
                string cmd = sp < 0 ? line : line.Substring(0, sp);
                string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                switch (cmd)
                {
                    case "show": output.Add(Show()); break;
                    case "click": Click(rest, output); break;
                    case "type": TypeText(rest, output); break;
                    case "set": Set(rest, output); break;
                    case "wait":
                        if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var s)) Wait(s);
                        else output.Add("error: usage: wait SECONDS");
                        break;
                    case "frame": break;
                    case "help": output.Add(HelpText); break;
                    case "quit": return "";
                    default: output.Add("error: unknown command '" + cmd + "' (try help)"); break;
                }
                Frame();
                return string.Join("\n", output);
            }
            finally
            {
                capture = previous;
                shown = Log.Count;
            }
        }

        static void Click(string rest, List<string> output)
        {
            if (rest.Length == 0) { output.Add("error: usage: click NAME [N]"); return; }
            var buttons = TopFirst().Select(g => g.GetComponent<Button>()).Where(b => b != null && b.enabled).ToList();
            string name = rest;
            int n = 1;
            var found = Match(buttons, name);
            int last = rest.LastIndexOf(' ');
            if (found.Count == 0 && last > 0 && int.TryParse(rest.Substring(last + 1), out var k))
            {
                name = rest.Substring(0, last).Trim();
                n = k;
                found = Match(buttons, name);
            }
            if (found.Count == 0) { output.Add("error: no active button '" + name + "'"); return; }
            var usable = found.Where(b => b.interactable).ToList();
            if (usable.Count == 0) { output.Add("error: button '" + name + "' is disabled"); return; }
            if (n < 1 || n > usable.Count) { output.Add("error: only " + usable.Count + " button(s) '" + name + "'"); return; }
            try { usable[n - 1].onClick.Invoke(); }
            catch (Exception e) { LogException(e); }
        }

        static List<Button> Match(List<Button> buttons, string name)
        {
            var byName = buttons.Where(b => b.name == name).ToList();
            if (byName.Count > 0) return byName;
            return buttons.Where(b => b.GetComponentsInChildren<Text>().Any(t => t.text == name)).ToList();
        }

        static void TypeText(string rest, List<string> output)
        {
            int sp = rest.IndexOf(' ');
            string name = sp < 0 ? rest : rest.Substring(0, sp);
            string text = sp < 0 ? "" : rest.Substring(sp + 1);
            var input = TopFirst().Where(g => g.name == name).Select(g => g.GetComponent<InputField>()).FirstOrDefault(i => i != null);
            if (input == null) { output.Add("error: no active input field '" + name + "'"); return; }
            try { input.text = text; }
            catch (Exception e) { LogException(e); }
        }

        static void Set(string rest, List<string> output)
        {
            int sp = rest.IndexOf(' ');
            if (sp < 0) { output.Add("error: usage: set NAME VALUE"); return; }
            string name = rest.Substring(0, sp), value = rest.Substring(sp + 1).Trim();
            foreach (var g in TopFirst().Where(g => g.name == name))
            {
                var slider = g.GetComponent<Slider>();
                var drop = g.GetComponent<Dropdown>();
                if (slider == null && drop == null) continue;
                try
                {
                    if (slider != null)
                    {
                        if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) slider.value = f;
                        else output.Add("error: not a number: " + value);
                    }
                    else if (int.TryParse(value, out var i)) drop.value = i;
                    else output.Add("error: not an option index: " + value);
                }
                catch (Exception e) { LogException(e); }
                return;
            }
            output.Add("error: no active slider or dropdown '" + name + "'");
        }

        /// <summary>Prompt "> ", read commands until quit or end of input, print what each prints.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            while (true)
            {
                for (; shown < Log.Count; shown++) output.WriteLine(Log[shown]);
                output.Write("> ");
                output.Flush();
                var line = input.ReadLine();
                if (line == null) { output.WriteLine(); break; }
                var result = Execute(line);
                if (result.Length > 0) output.WriteLine(result);
                output.Flush();
                var t = line.Trim();
                if (t == "quit" || t.StartsWith("quit ")) break;
            }
            output.Flush();
        }
    }
}
