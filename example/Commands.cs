/*
 * Turns each console line into a simulated player action on the loaded scene, then advances the
 * game through Host. Run splits the line and looks up a named target with Find, a depth-first walk
 * of Host.Roots that skips inactive subtrees. It then dispatches on the first word and, for every
 * command but key, ends with one Host.Frame. Clicks, sent messages and drag handlers all go
 * through Host.Guard. Show prints the active tree with the state the scripts change, and Drag
 * moves Input.mousePosition across frames while calling the object's drag handlers.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The typed commands: what a player's finger, keys and screen would do. Each runs a frame after it.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Printed at startup by Program and by Run whenever a line matches no command form, including
    /// a known word with the wrong argument count.
    /// </summary>
    public const string Usage = "Commands: show | click NAME | send NAME METHOD | key KEY | drag NAME DX [FRAMES] | wait SECONDS";

    public static void Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless; a blank line gives no words and
        // returns before any frame runs.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Only click, send and drag take an object name; when Find misses it, the message is
        // printed and the command skipped, but the closing frame still runs.
        bool named = a.Length > 1 && (a[0] == "click" || a[0] == "send" || a[0] == "drag");
        GameObject target = named ? Find(a[1]) : null;
        if (named && target == null)
        {
            Console.WriteLine("No active object " + a[1]);
        }
        else if (a[0] == "show")
        {
            foreach (GameObject root in Host.Roots) Show(root.transform, 0);
        }
        else if (a[0] == "click" && a.Length == 2)
        {
            // A click needs a Button that is enabled; otherwise one of the two messages is printed
            // and nothing is invoked.
            Button button = target.GetComponent<Button>();
            if (button == null) Console.WriteLine(a[1] + " has no button");
            else if (!button.enabled) Console.WriteLine(a[1] + " is disabled");
            else Host.Guard(button.onClick.Invoke);
        }
        else if (a[0] == "send" && a.Length == 3)
        {
            Host.Guard(() => target.SendMessage(a[2]));
        }
        else if (a[0] == "key" && a.Length == 2 && Enum.TryParse(a[1], out KeyCode key))
        {
            // key returns early, so Host.Frame(key) is its only frame and the closing frame is
            // skipped.
            Host.Frame(key);
            return;
        }
        else if (a[0] == "drag" && a.Length >= 3 && float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx))
        {
            // FRAMES falls back to 5 when missing or not an integer; Drag runs that many frames
            // and Run adds one more.
            Drag(target, dx, a.Length > 3 && int.TryParse(a[3], out int frames) ? frames : 5);
        }
        else if (a[0] == "wait" && a.Length == 2 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The count is seconds over Host.Step, rounded: 0.5 seconds at a step of 0.1 gives 5
            // frames, plus the closing frame makes 6; zero or negative seconds run only the
            // closing frame.
            for (int i = (int)Math.Round(seconds / Host.Step); i > 0; i--) Host.Frame();
        }
        else
        {
            Console.WriteLine(Usage);
        }
        Host.Frame();
    }

    /// The active object of that name, as GameObject.Find finds it.
    public static GameObject Find(string name)
    {
        // Roots are searched in order and the first match wins, so among duplicate names the
        // earliest in depth-first order is returned.
        foreach (GameObject root in Host.Roots)
        {
            GameObject found = Find(root.transform, name);
            if (found != null) return found;
        }
        return null;
    }

    static GameObject Find(Transform t, string name)
    {
        // Returning here hides the whole subtree, even children whose own activeSelf is true.
        if (!t.gameObject.activeSelf) return null;
        if (t.name == name) return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Find(t.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    /// The pointer pressed on the object, moved DX pixels over FRAMES frames, and let go.
    static void Drag(GameObject target, float dx, int frames)
    {
        // One PointerEventData is shared by the begin, drag and end calls; the pointer starts at
        // (500, 300).
        PointerEventData data = new PointerEventData();
        Input.mousePosition = new Vector3(500, 300, 0);
        foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>()) Host.Guard(() => h.OnBeginDrag(data));
        for (int i = 1; i <= frames; i++)
        {
            // dx 100 over 5 frames gives x of 520, 540, 560, 580, 600; with frames 0 or less the
            // loop is skipped and only begin and end handlers run.
            Input.mousePosition = new Vector3(500 + dx * i / frames, 300, 0);
            foreach (IDragHandler h in target.GetComponents<IDragHandler>()) Host.Guard(() => h.OnDrag(data));
            Host.Frame();
        }
        // End handlers run after the last drag frame and before Run's closing frame.
        foreach (IEndDragHandler h in target.GetComponents<IEndDragHandler>()) Host.Guard(() => h.OnEndDrag(data));
    }

    /// One line an active object, indented under its parent: its text, sprite, tint, animator
    /// state, dropdown value, and what is switched off.
    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        StringBuilder s = new StringBuilder(new string(' ', depth * 2) + t.name);
        Text text = t.GetComponent<Text>();
        if (text != null) s.Append(" \"" + text.text + "\"");
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) s.Append(" sprite=" + image.sprite.name);
        // White is the untinted default, so only a differing tint is printed.
        if (image != null && image.color != Color.white) s.Append(" color=" + image.color);
        Animator animator = t.GetComponent<Animator>();
        if (animator != null && animator.currentState != null) s.Append(" anim=" + animator.currentState);
        Dropdown dropdown = t.GetComponent<Dropdown>();
        if (dropdown != null) s.Append(" value=" + dropdown.value);
        foreach (Behaviour b in t.gameObject.GetComponents<Behaviour>())
        {
            // Each disabled Behaviour on the object is listed by type name.
            if (!b.enabled) s.Append(" [" + b.GetType().Name + " off]");
        }
        Console.WriteLine(s);
        // Children follow their parent, two spaces deeper per level.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
